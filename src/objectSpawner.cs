/*
 * Spawns objectCreated at the spawner transform and passes itself to the DroppingHazardController
 * on the "HitZone" child. That controller can later call spawn to bring a replacement in after the
 * cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class objectSpawner : MonoBehaviour
{
    public GameObject objectCreated;
    public Transform spawner;

    public float cooldown = 1.0f;

    SpriteRenderer sprite;

    void Start()
    {
        sprite = this.GetComponent<SpriteRenderer>();
        sprite.enabled = false;

        // The first object appears immediately, without the cooldown.
        GameObject firstObject = Instantiate(objectCreated, spawner.position, spawner.rotation);
        firstObject.transform.Find("HitZone").GetComponent<DroppingHazardController>().receiveObject(this);
    }

    /// <summary>
    /// Each call starts its own coroutine, so two calls yield two objects.
    /// </summary>
    public void spawn()
    {
        StartCoroutine(spawnSelf());
    }

    IEnumerator spawnSelf()
    {
        yield return new WaitForSeconds(cooldown); // Wait before spawning the next object

        GameObject newObject = Instantiate(objectCreated, spawner.position, spawner.rotation);
        newObject.transform.Find("HitZone").GetComponent<DroppingHazardController>().receiveObject(this);
    }
}
