using UnityEngine;

/// <summary>
/// Moves this object to the GameManager's last checkpoint position when the scene starts.
/// </summary>
public class PlayerSpawnPoint : MonoBehaviour {

    GameManager gm;
    // Start is called before the first frame update
    void Start() {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
        transform.position = gm.lastCheckPointPos;
    }
}
