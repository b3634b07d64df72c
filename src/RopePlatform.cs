/*
 * Hitting this piece with a shuriken or slash asks the parent's DropRopePlatform to fall and hides
 * this sprite; OnEnable shows it again.
 */
using UnityEngine;

public class RopePlatform : MonoBehaviour
{
    DropRopePlatform plat;

    private void Awake() 
    {
       plat = this.transform.parent.gameObject.GetComponent<DropRopePlatform>();
    }

    void OnEnable()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Both tags are checked only for objects on layer 6, and both lead to the same response.
        if(collision.gameObject.layer == 6){
            if(collision.gameObject.tag == "Shuriken"){
                plat.triggerFall();
                GetComponent<SpriteRenderer>().enabled = false;
            }
            else if(collision.gameObject.tag == "Slash"){
                plat.triggerFall();
                GetComponent<SpriteRenderer>().enabled = false;
            }
        } 
    }
}
