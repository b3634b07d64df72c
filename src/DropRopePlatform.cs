/*
 * Holds a platform frozen until triggerFall is called. After waitTime it falls under gravity 3
 * with its platform effector turned off. If change is set, it is reparented under changeParent at
 * the moment of the trigger. OnEnable restores the frozen state, gravity 1 and the effector when
 * the object is reactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropRopePlatform : MonoBehaviour
{
    public float waitTime;

    Rigidbody2D rb;
    Vector3 position;
    bool triggered;
    PlatformEffector2D platEffect;

    public Transform changeParent;
    public bool change;

    void Awake()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        position = gameObject.transform.position;
        platEffect = gameObject.GetComponent<PlatformEffector2D>();
        
    }

    void OnEnable()
    {
        // OnEnable resets constraints, gravity and effector but not the transform, so a
        // reactivated platform stays wherever it was.
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        rb.gravityScale = 1;
        platEffect.enabled = true;
    }

    public void triggerFall()
    {
        triggered = true;
        if(change)
        {
            // Reparenting happens at once, before the wait.
            gameObject.transform.SetParent(changeParent);
        }
        
        if (triggered)
        {
            StartCoroutine(waitBeforeDropping());
        }
    }

    IEnumerator waitBeforeDropping()
    {
        yield return new WaitForSeconds(waitTime);
        // This frees only Y movement, so X position and rotation stay locked while it falls.
        rb.constraints = ~RigidbodyConstraints2D.FreezePositionY;
        rb.gravityScale = 3;
        platEffect.enabled = false;
        triggered = false;
        yield break;
    }
}
