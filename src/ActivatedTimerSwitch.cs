/*
 * A shuriken entering this trigger swaps two tilemap sets for flipTime seconds and then swaps them
 * back. OnTriggerEnter2D only raises timerOn. The next FixedUpdate turns that into one flipTimer
 * coroutine and sets waiting, which makes later hits be ignored until the coroutine clears it.
 * Flip inverts every collider and renderer rather than setting them, so it depends on OnEnable
 * putting the two sets in opposite states; two Flips bring back the start state. Sounds go through
 * the soundManager on the object tagged "Audio", found in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class ActivatedTimerSwitch : MonoBehaviour
{
    public GameObject time1Tiles;
    public GameObject time2Tiles;
    public GameObject time1OffTiles;
    public GameObject time2OffTiles;
    public float flipTime;

    bool timerOn;
    bool waiting;

    soundManager sounds;

    private void Awake()
    {
        sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>();
    }

    /// <summary>
    /// Resets to the start state, ready for a hit: set 1 solid and visible, set 2 off with its off
    /// tiles shown.
    /// </summary>
    void OnEnable()
    {
        timerOn = false;
        waiting = false;
        time1Tiles.GetComponent<TilemapCollider2D>().enabled = true;
        time1Tiles.GetComponent<TilemapRenderer>().enabled = true;
        time1OffTiles.GetComponent<TilemapRenderer>().enabled = false;

        time2Tiles.GetComponent<TilemapCollider2D>().enabled = false;
        time2Tiles.GetComponent<TilemapRenderer>().enabled = false;
        time2OffTiles.GetComponent<TilemapRenderer>().enabled = true;
    }

    private void Flip ()
    {
        // Each line inverts the current flag, so the outcome depends on the state before the call.
        // Two calls cancel out, and each set's off tiles always show the opposite of its live
        // tiles.
        time1Tiles.GetComponent<TilemapCollider2D> ().enabled = !time1Tiles.GetComponent<TilemapCollider2D> ().enabled;
        time1Tiles.GetComponent<TilemapRenderer> ().enabled = !time1Tiles.GetComponent<TilemapRenderer> ().enabled;
        time1OffTiles.GetComponent<TilemapRenderer> ().enabled = !time1OffTiles.GetComponent<TilemapRenderer> ().enabled;

        time2Tiles.GetComponent<TilemapCollider2D> ().enabled = !time2Tiles.GetComponent<TilemapCollider2D> ().enabled;
        time2Tiles.GetComponent<TilemapRenderer> ().enabled = !time2Tiles.GetComponent<TilemapRenderer> ().enabled;
        time2OffTiles.GetComponent<TilemapRenderer> ().enabled = !time2OffTiles.GetComponent<TilemapRenderer> ().enabled;
    }

    void FixedUpdate()
    {
        if(timerOn)
        {
            // timerOn is cleared and waiting is set in the same step, so each accepted hit starts
            // exactly one coroutine.
            StartCoroutine(flipTimer());
            timerOn = false;
            waiting = true;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // While waiting is set, from the first flip until the restore, further shuriken hits do
        // not restart or extend the timer.
        if(collision.tag == "Shuriken" && !waiting)
        {
            timerOn = true;
        }
    }

    IEnumerator flipTimer()
    {
        Flip();
        sounds.playSound("off");
        // The tiles stay swapped for flipTime seconds of scaled game time.
        yield return new WaitForSeconds(flipTime);
        Flip();
        sounds.playSound("on");
        // Cleared only after the second Flip (or by OnEnable), so the switch can be hit again only
        // after the tiles are restored.
        waiting = false;
        yield break;
    }
}
