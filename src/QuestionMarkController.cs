/*
 * A shuriken hit swaps the parent's sprite and disables this box collider, so later hits don't
 * retrigger it. It then spawns platform at the prefab's stored position and rotation.
 */
using UnityEngine;

public class QuestionMarkController : MonoBehaviour
{
    public GameObject platform;
    public Sprite usedSprite;
    public bool isCollided = false;

    void HitZone()
    {
        transform.parent.GetComponent<SpriteRenderer>().sprite = usedSprite;
        GetComponent<BoxCollider2D>().enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Shuriken")
        {
            HitZone();
            isCollided = true;
            Instantiate(platform, platform.transform.position, platform.transform.rotation);
        }
    }
}
