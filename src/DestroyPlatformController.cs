/*
 * Reactivates its first child respawnTime seconds after respawn is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyPlatformController : MonoBehaviour
{
    public float respawnTime;

    GameObject child;

    private void Start()
    {       
        // The platform must be child index 0, cached once in Start.
        child = gameObject.transform.GetChild(0).gameObject;
    }

    public void respawn()
    {
        // The coroutine runs on this object, so deactivating the child does not stop it.
        StartCoroutine(RespawnPlatform());
    }

    private IEnumerator RespawnPlatform()
    {
        yield return new WaitForSeconds(respawnTime);
        child.SetActive(true);
    }
}
