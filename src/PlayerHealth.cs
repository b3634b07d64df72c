/*
 * Tracks player health. Damage through DamagePlayer, or falling to fallBoundary or below, calls
 * Kill, which plays a sound, spawns blood 13 units above the player, deactivates the player and
 * tells the GameManager to end the game.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    public int startingHealth = 100;
    public int health = 100;
    public GameObject bloodSplatter;
    public int fallBoundary = -20;
    soundManager sounds;

    void Start() {
        health = startingHealth;
        sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>();
    }

    void Update() {
        // Deactivation in Kill stops Update, so the fall check fires once.
        if (this.transform.position.y <= fallBoundary) {
            Kill();
        }
    }

    public void DamagePlayer(int damage) {
        health -= damage;
        if(health <= 0) {
            Kill();
        }
    }

    void Kill() {
        sounds.playSound("despawn");
        Instantiate(bloodSplatter, gameObject.transform.position + new Vector3(0, 13) , gameObject.transform.rotation);
        gameObject.SetActive(false);
        FindObjectOfType<GameManager>().EndGame();
    }
}
