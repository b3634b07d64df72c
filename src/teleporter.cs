using UnityEngine;

public class teleporter : MonoBehaviour
{
    public Transform teleportTarget;
    bool teleporterEntered;
    Collider2D player;
    float v;

    private void Update()
    {
        v = Input.GetAxisRaw("Vertical");

        // Holding down moves the player every frame while inside, with its child checks and hit
        // boxes.
        if(teleporterEntered && v < 0 && player != null)
        {
            player.transform.position = teleportTarget.transform.position;
        }
    }

    /// <summary>
    /// Only the player's own colliders (on the object tagged Player) set the flag and the object
    /// that is moved; any exit clears the flag until the next stay.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            teleporterEntered = true;
            player = col;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        teleporterEntered = false;
    }
}
