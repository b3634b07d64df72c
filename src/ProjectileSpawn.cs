/*
 * Fires a single shot: the first time the FieldOfView check reports contact, the sprite is swapped
 * and one projectile is spawned at this object's position and rotation, with a sound. trigger is
 * cleared here and nothing in this class sets it back.
 */
using UnityEngine;

public class ProjectileSpawn : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite newSprite;
    public GameObject projectile;
    public bool trigger = true;
    public FieldOfView check;

    soundManager sounds;

    void Start()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>();
    }

    void Update()
    {
        if (check.contact && trigger)
        {
            trigger = false;
            spriteRenderer.sprite = newSprite;
            spawnProjectile();
        }
    }

    private void spawnProjectile()
    {
        Instantiate(projectile, gameObject.transform.position, gameObject.transform.rotation);
        sounds.playSound("projectileTrapFire");
    }
}
