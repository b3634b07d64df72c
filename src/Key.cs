/*
 * Deactivates itself when the player enters its trigger.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            this.gameObject.SetActive(false);
        }
    }
}
