/*
 * Moves a thrown shuriken. fireDirection sets its velocity from a direction code and starts a
 * self-destruct timer. On any trigger it damages an EnemyHealth and is destroyed unless the
 * collider is on the playerHitboxes layer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shuriken : MonoBehaviour {

    public Rigidbody2D rb;
    public float speed = 20f;
    public int damage = 1;
    public float destructTime = 3f;

    public void fireDirection(int direction) {
        if(direction == 0) {
            rb.velocity = transform.right * speed;
        }
        else if(direction == 1) {
            rb.velocity = transform.up * speed;
        }
        else if(direction == 2) {
            // Down-forward diagonal; the vector's length is speed times √2, about 28.3 at speed
            // 20.
            rb.velocity = (transform.right - transform.up) * speed;
        }
        StartCoroutine(DestroySelf());
    }

    void OnTriggerEnter2D(Collider2D hitInfo) {
        EnemyHealth hit = hitInfo.GetComponent<EnemyHealth>();
        if (hit != null) {
            hit.DamageRecieved(damage);
        }

        // Passing through the player's own hitboxes leaves the shuriken in flight.
        if (hitInfo.gameObject.layer != LayerMask.NameToLayer("playerHitboxes")) {
            Destroy(gameObject);
        }
    }

    IEnumerator DestroySelf() {
        yield return new WaitForSeconds(destructTime);
        Destroy(gameObject);
    }
}
