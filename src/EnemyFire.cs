/*
 * While the FieldOfView check reports contact, a projectile is fired two units out from this
 * object in the chosen view direction, rotated to face that way. After each shot, fireRate seconds
 * must pass before the next. This viewDirection enum is separate from FieldOfView's, so each is
 * set on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyFire : MonoBehaviour
{
    public float fireRate = 1;
    public bool trigger = true;

    public enum viewDirection { up, down, left, right }
    public viewDirection view = viewDirection.up;

    private float x;
    private float y;
    private Vector3 pos;
    private float rotate;

    public GameObject projectile;
    public FieldOfView check;

    soundManager sounds;

    void Start()
    {
        sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>();
    }

    void Update()
    {
        // contact is read every frame, and trigger limits firing to one shot per cooldown.
        if(check.contact && trigger)
        {
            trigger = false;
            spawnProjectile();
            StartCoroutine(Cooldown());
        }
    }

    private void spawnProjectile()
    {
        // The offsets are in world axes, while the rotation is added on top of this object's own
        // rotation. For an unrotated object with view left, the spawn point is at x-2, and +90
        // about z turns the projectile's up axis to point left.
        if(view == viewDirection.up)
        {
            x = 0;
            y = 2;
            rotate = 0;
        }
        else if(view == viewDirection.down)
        {
            x = 0;
            y = -2;
            rotate = -180;
        }
        else if (view == viewDirection.left)
        {
            x = -2;
            y = 0;
            rotate = 90;
        }
        else if (view == viewDirection.right)
        {
            x = 2;
            y = 0;
            rotate = -90;
        }
        pos = new Vector3(gameObject.transform.position.x + x, gameObject.transform.position.y + y, gameObject.transform.position.z);
        // The projectile is given this object's rotation turned by the chosen angle, so its local
        // up points along the view direction.
        Instantiate(projectile, pos, gameObject.transform.rotation * Quaternion.Euler(0, 0, rotate));
        sounds.playSound("projectileTrapFire");
    }

    private IEnumerator Cooldown()
    {
        yield return new WaitForSeconds(fireRate);
        trigger = true;
    }
}
