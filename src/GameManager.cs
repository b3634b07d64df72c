/*
 * Holds level state for other objects to read: checkpoint, room, camera bounds, respawn camera
 * position and ability flags. EndGame reloads the active scene after a one-second pause. gameEnded
 * makes repeated calls during that pause do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public Vector2 lastCheckPointPos;
    public int currentRoom;
    public Vector2 maxPosition;
    public Vector2 minPosition;
    public Vector2 respawnCameraPosition;

    public bool onOffBlocks;
    public bool timerBlocks;
    public bool timedBlocks;

    public bool jumpEnabled = true;
    public bool crouchEnabled = true;
    public bool dashEnabled = true;
    public bool slideEnabled = true;
    public bool shurikenEnabled = true;
    public bool diveEnabled = true;
    public bool slashEnabled = true;

    private bool gameEnded;
    public void EndGame()
    {
        Debug.Log ("You dead boyo...");
        if (!gameEnded)
        {
            StartCoroutine (Restart ());
        }
    }

    private IEnumerator Restart()
    {
        // StartCoroutine runs this body up to the first yield straight away, so the flag is
        // already set when EndGame returns.
        gameEnded = true;
        // slight pause before restarting level
        yield return new WaitForSeconds (1f);
        // Reloads the current scene by name.
        SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
        // Cleared after the load request, so a later EndGame can restart again.
        gameEnded = false;

    }
}
