using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fire : MonoBehaviour
{
    public int damage = 100;
    /// <summary>
    /// Only used when destroy is true; a setTimer call after Start does not change the wait already
    /// started.
    /// </summary>
    public float active = 3f; //The time the fire exists after instantiation
    float viewDistance = 1.7f; //Adjust the raycast to the height of the SPRITE (not the hazard itself)
    Vector3 origin; //The origin of the raycast it also represents what RECIEVES damage
    Vector3 origin2;
    Vector3 origin3;
    Vector3 maskOrigin;
    public SpriteMask mask;
    public bool destroy;
    RaycastHit2D hit;
    RaycastHit2D hit2;
    RaycastHit2D hit3;

    void Start()
    {
        if (destroy)
        {
            StartCoroutine(DestroySelf());
        }

        // The three origins are fixed in Start, so moving or rotating the fire afterwards leaves
        // the rays at the old spot.
        origin = transform.position;
        origin -= transform.up * 0.99f; //Adjust if the origin does not align with what should receive damage

        origin2 = transform.position; //bottom right
        origin2 -= transform.up * 0.99f;
        origin2 += transform.right * 0.5f;

        origin3 = transform.position; //bottom left
        origin3 -= transform.up * 0.99f;
        origin3 -= transform.right * 0.5f;
    }

    /// <summary>
    /// Damage is applied every frame the player stays in a ray, not once per contact.
    /// </summary>
    void Update()
    {
        //Issue a ray to check for the receiving area that determines what is determined as player or not
        hit = Physics2D.Raycast(origin, transform.up, viewDistance);
        hit2 = Physics2D.Raycast(origin2, transform.up, viewDistance);
        hit3 = Physics2D.Raycast(origin3, transform.up, viewDistance);

        // The mask is placed at the first hit of the centre ray, one unit past the hit point, so
        // the flame sprite looks cut off where something blocks it.
        if (hit)
        {
            mask.enabled = true;

            maskOrigin = hit.point;
            maskOrigin += transform.up * 1f;
            mask.transform.position = maskOrigin;

            // The side rays are cast again and shortened to the centre ray's hit distance, so they
            // cannot reach past what stopped the centre ray.
            hit2 = Physics2D.Raycast(origin2, transform.up, hit.distance);
            hit3 = Physics2D.Raycast(origin3, transform.up, hit.distance);
            
            // Check if the ray has hit a collider and if its parent object is the player
            PlayerHealth ph = hit.collider.GetComponent<PlayerHealth>();
            // The name must be exactly "Player"; another object with PlayerHealth is ignored.
            if (ph != null && hit.transform.name == "Player")
            {
                ph.DamagePlayer(damage); //Damage the player
            }
        }
        else
        {
            mask.enabled = false;
        }

        if (hit2)
        {
            PlayerHealth ph = hit2.collider.GetComponent<PlayerHealth>();
            if (ph != null && hit2.transform.name == "Player")
            {
                ph.DamagePlayer(damage); //Damage the player
            }
        }

        if (hit3)
        {
            PlayerHealth ph = hit3.collider.GetComponent<PlayerHealth>();
            if (ph != null && hit3.transform.name == "Player")
            {
                ph.DamagePlayer(damage); //Damage the player
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {

    }

    IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(active); // Wait to destroy THIS object
        Destroy(this.gameObject);
    }

    public float getTimer()
    {
        return active;
    }

    public float setTimer(float x)
    {
        active = x;
        return active;
    }
}
