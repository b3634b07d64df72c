/*
 * When a solid collision involves the Player, the player is hidden and blood is spawned where it
 * stood. The GameManager is then asked to end the game.
 */
using UnityEngine;

public class DamagePlayerOnCollision : MonoBehaviour
{
    private GameManager gm;
    private GameObject player;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            player = collision.gameObject;
            gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();

            // Deactivating the player does not destroy it, so DoDamageToPlayer can still read its
            // position, rotation and PlayerHealth component.
            collision.gameObject.SetActive(false);

            DoDamageToPlayer();
            gm.EndGame();

        }
    }

    void DoDamageToPlayer()
    {
        Debug.Log("Player is hit!)");
        Instantiate(player.gameObject.GetComponent<PlayerHealth>().bloodSplatter, player.gameObject.transform.position, player.gameObject.transform.rotation);
    }
}
