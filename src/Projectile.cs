/*
 * Each physics step, the projectile moves along its local up axis at a constant speed. When
 * targeting, it also steers toward the Player-tagged object. Contact with any trigger not tagged
 * "Projectile" destroys it, and damages the other object first if it has a PlayerHealth. In any
 * case it is destroyed spawnTime seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public Transform target;
    public bool targeting;
    public float speed = 1f;
    public float rotateSpeed = 1f;
    public int damage = 100;
    public float spawnTime = 1f;

    Rigidbody2D rb;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(SpawnTime());
    }

    void FixedUpdate()
    {

        if (targeting)
        {
            Vector2 direction = (Vector2)target.position - rb.position;

            direction.Normalize();

            // The sign of this cross product tells which side of the facing the target lies on.
            // Facing up (0,1) with the target to the right (1,0) gives z = 1, so angular velocity
            // is -rotateSpeed, a clockwise turn toward the target.
            float rotateAmount = Vector3.Cross(direction, transform.TransformDirection(Vector2.up)).z;

            rb.angularVelocity = -rotateAmount * rotateSpeed;

        }
        // Velocity is reset every step along the current facing, so turning changes direction
        // without changing speed.
        rb.velocity = transform.TransformDirection(Vector2.up) * speed;


    }

    void OnTriggerEnter2D(Collider2D hitInfo)
    {
        // Other projectiles are passed through, so projectiles do not destroy each other.
        if (hitInfo.gameObject.tag != "Projectile")
        {
            PlayerHealth player = hitInfo.GetComponent<PlayerHealth>();
            if (player != null)
            {
                player.DamagePlayer(damage);
                Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private IEnumerator SpawnTime()
    {
        yield return new WaitForSeconds(spawnTime);
        Destroy(this.gameObject);
    }
}
