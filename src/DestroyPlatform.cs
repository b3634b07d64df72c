using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyPlatform : MonoBehaviour
{
    DestroyPlatformController dPC;

    public float despawnTime;

    private void Start()
    {
        // Requires the parent to have a DestroyPlatformController.
        dPC = transform.parent.GetComponent<DestroyPlatformController>();       
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            StartCoroutine(Despawn());
        }
    }

    private IEnumerator Despawn()
    {
        yield return new WaitForSeconds(despawnTime);
        // The respawn coroutine runs on the parent, so it keeps running after this object is
        // deactivated on the next line. Each player entry before this point starts another Despawn
        // timer.
        dPC.respawn();

        this.gameObject.SetActive(false);
    }
}
