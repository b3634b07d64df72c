/*
 * Orbits the object around Pivot and damages the player in two ways, chosen by goThrough. When
 * goThrough is off, a raycast blocked by the player positions a sprite mask and deals damage. When
 * it is on, the hitbox trigger deals damage instead.
 */
using UnityEngine;

public class fireWheel : MonoBehaviour
{
    [SerializeField] BoxCollider2D hitbox;
    public int damage = 100;
    public float speed = 1f;
    public bool goThrough;
    public bool reverseRotate;
    public GameObject Pivot;
    Vector3 origin;
    Vector3 maskOrigin;
    public SpriteMask mask;
    RaycastHit2D hit;

    void Start()
    {
        // Set once here, so the ray's start stays put while its direction follows transform.up as
        // the object rotates.
        origin = transform.position;
        origin -= transform.up * 1.5f;

        if (goThrough)
        {
            // Turns the trigger hitbox on only in goThrough mode.
            hitbox.enabled = true;
        }
        else
        {
            hitbox.enabled = false;
        }

        if (reverseRotate)
        {
            // Negating speed makes RotateAround turn clockwise instead of counter-clockwise.
            speed *= -1.0f;
        }
    }

    void Update()
    {
        // Speed is degrees per frame, not scaled by deltaTime.
        transform.RotateAround(Pivot.transform.position, new Vector3(0f, 0f, 1f), speed);

        hit = Physics2D.Raycast(origin, transform.up, 3.2f);

        // With goThrough on, the mask stays disabled and no ray damage is dealt.
        if (hit && !goThrough)
        {
            mask.enabled = true;

            maskOrigin = hit.point;
            maskOrigin += transform.up * 2f;
            mask.transform.position = maskOrigin;

            // Check if the ray has hit a collider and if its parent object is the player
            PlayerHealth ph = hit.collider.GetComponent<PlayerHealth>();
            if (ph != null && hit.transform.name == "Player")
            {
                ph.DamagePlayer(damage); //Damage the player
            }
        }
        else
        {
            mask.enabled = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D hitInfo)
    {
            PlayerHealth ph = hitInfo.GetComponent<PlayerHealth>();
            if (ph != null)
            {
                ph.DamagePlayer(damage); //Damage the player
            }
    }
}
