/*
 * On player entry the platform waits waitTime and then falls with gravity 1.5. resetTime after
 * that same entry, it is put back at its start position and frozen. Both timers start together, so
 * with waitTime 1 and resetTime 3 it falls at 1s and resets at 3s. triggered blocks new entries
 * until the reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DroppingPlatform : MonoBehaviour
{
    public float waitTime;
    public float resetTime;

    Rigidbody2D rb;
    Vector3 position;
    bool triggered;

    private void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        // The start position is recorded once, at Start, for resetPlatform.
        position = gameObject.transform.position;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !triggered)
        {
            StartCoroutine(waitBeforeDropping());
            StartCoroutine(resetPlatform());
            triggered = true;
        }

    }

    IEnumerator resetPlatform()
    {
        yield return new WaitForSeconds(resetTime);
        rb.gravityScale = 0;
        // Gravity 0 and FreezeAll hold it in place at the recorded start.
        gameObject.transform.position = position;
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        triggered = false;
    }
    IEnumerator waitBeforeDropping()
    {
        yield return new WaitForSeconds(waitTime);
        // This frees only Y movement, so the platform falls straight down without turning.
        rb.constraints = ~RigidbodyConstraints2D.FreezePositionY;
        rb.gravityScale = 1.5f;
        yield break;
    }
}
