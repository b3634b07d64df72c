/*
 * Deactivates the block when an object on layer 6 enters its trigger with a tag whose matching
 * flag is set. Each attack type (Shuriken, Slash, Dash, Dive) is switched on or off by its own
 * flag.
 */
using UnityEngine;

public class DestructibleBlock : MonoBehaviour
{
    public bool shurikenDestroy;
    public bool slashDestroy;
    public bool dashDestroy;
    public bool diveDestroy;

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Objects with a matching tag on any other layer are ignored.
        if (collision.gameObject.layer == 6)
        {
            // An object has only one tag, so at most one branch applies. If that branch's flag is
            // false, the block stays.
            if (collision.gameObject.tag == "Shuriken" && shurikenDestroy)
            {
                this.gameObject.SetActive(false);
            }
            else if (collision.gameObject.tag == "Slash" && slashDestroy)
            {
                this.gameObject.SetActive(false);
            }
            else if (collision.gameObject.tag == "Dash" && dashDestroy)
            {
                this.gameObject.SetActive(false);
            }
            else if (collision.gameObject.tag == "Dive" && diveDestroy)
            {
                this.gameObject.SetActive (false);
            }
        }
    }
}
