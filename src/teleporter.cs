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

        // Holding down moves the player every frame while inside, using the last collider that
        // stayed in the trigger.
        if(teleporterEntered && v < 0 && player != null)
        {
            player.transform.position = teleportTarget.transform.position;
        }
    }

    /// <summary>
    /// Any collider, not only the player, sets the flag and becomes the object that is moved.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        teleporterEntered = true;
        player = col;
    }

    void OnTriggerExit2D(Collider2D col)
    {
        teleporterEntered = false;
    }
}
