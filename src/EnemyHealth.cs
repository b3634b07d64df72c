/*
 * Subtracts damage from health and deactivates the parent object at zero or below. Health is reset
 * to 1 on each enable.
 */
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int health = 1;

    public void DamageRecieved(int damage)
    {
        health = health - damage;
        if (health <= 0)
        {
            Kill();
        }
    }

    void Kill()
    {
        // It is the parent object that is deactivated, not this one.
        transform.parent.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Any Inspector value is overwritten by 1 on enable.
        health = 1;
    }
}
