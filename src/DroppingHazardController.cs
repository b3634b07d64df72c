/*
 * Each frame a ray is cast straight down, from a point offset from the position transform. A
 * Player in the ray raises the parent Rigidbody2D's gravity to 5 so the hazard drops. After
 * cooldown seconds, the spawner is told to spawn and the parent is destroyed. Any trigger contact
 * with a PlayerHealth deals damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DroppingHazardController : MonoBehaviour
{
    public float laserLength = 2;
    public int damage = 100;
    public objectSpawner spawner;

    public Transform position;
    private RaycastHit2D hit;
    /// <summary>
    /// This world-space offset, 0.5 left and 4 down, moves the ray's start point away from the
    /// position transform.
    /// </summary>
    Vector3 shove = new Vector3(-0.5f, -4f, 0);

    bool triggered;

    float cooldown = 3;

    // Update is called once per frame
    void Update()
    {
        // Detection stops once triggered, so only one DestroySelf coroutine ever starts.
        if (!triggered)
        {
            hit = Physics2D.Raycast(position.position + shove, Vector3.down, laserLength);
            Detect();
        }

    }

    /// <summary>
    /// spawner must be set here or in the Inspector before DestroySelf finishes, because
    /// DestroySelf calls spawner.spawn().
    /// </summary>
    public void receiveObject(objectSpawner spawn)
    {        
        spawner = spawn;
    }

    private void Detect()
    {
        if (hit.collider != null)
        {
            if (hit.collider.tag == "Player")
            {
                // GetComponentInParent checks this object first and then its ancestors for the
                // body to speed up.
                transform.GetComponentInParent<Rigidbody2D>().gravityScale = 5f;
                triggered = true;
                StartCoroutine(DestroySelf());
            }
        }
    }

    void OnTriggerEnter2D(Collider2D hitInfo)
    {
        PlayerHealth player = hitInfo.GetComponent<PlayerHealth>();
        if (player != null)
        {
            // Damage applies on any trigger contact, whether or not the drop has been triggered.
            player.DamagePlayer(damage);
        }
    }

    IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(cooldown);
        spawner.spawn();
        // Destroying the parent removes this object with it.
        Destroy(transform.parent.gameObject);
    }
}
