using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Swaps two platform sets every flipTime seconds, forever, while enabled.
/// </summary>
public class TimerSwitch : MonoBehaviour
{
    public GameObject beat1Tiles;
    public GameObject beat2Tiles;
    public GameObject beat1OffTiles;
    public GameObject beat2OffTiles;
    bool timerOn;
    public float flipTime;

    soundManager sounds; //Audio

    bool flip;

    private void Awake() 
    {
        sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>(); //Audio
    }

    private void OnEnable()
    {
        // Cleared on enable so the next FixedUpdate starts a fresh timer after the object comes
        // back, with beat1 live again.
        timerOn = false;
        flip = false;

        //active platforms at the start of their time are enabled
        beat1Tiles.GetComponent<TilemapCollider2D>().enabled = true;
        beat1Tiles.GetComponent<TilemapRenderer>().enabled = true;
        beat1OffTiles.GetComponent<TilemapRenderer>().enabled = false;

        //inactive platforms at the start of their time are disabled
        beat2Tiles.GetComponent<TilemapCollider2D>().enabled = false;
        beat2Tiles.GetComponent<TilemapRenderer>().enabled = false;
        beat2OffTiles.GetComponent<TilemapRenderer>().enabled = true;
    }

    /// <summary>
    /// Toggles each component, so both sets must be in the OnEnable layout for them to stay
    /// opposite each other.
    /// </summary>
    void Flip()
    {
        //flip the states of being active of all the platforms
        beat1Tiles.GetComponent<TilemapCollider2D>().enabled = !beat1Tiles.GetComponent<TilemapCollider2D>().enabled;
        beat1Tiles.GetComponent<TilemapRenderer>().enabled = !beat1Tiles.GetComponent<TilemapRenderer>().enabled;
        beat1OffTiles.GetComponent<TilemapRenderer>().enabled = !beat1OffTiles.GetComponent<TilemapRenderer>().enabled;

        beat2Tiles.GetComponent<TilemapCollider2D>().enabled = !beat2Tiles.GetComponent<TilemapCollider2D>().enabled;
        beat2Tiles.GetComponent<TilemapRenderer>().enabled = !beat2Tiles.GetComponent<TilemapRenderer>().enabled;
        beat2OffTiles.GetComponent<TilemapRenderer>().enabled = !beat2OffTiles.GetComponent<TilemapRenderer>().enabled;

        // flip tracks which set is live: false after an even number of flips means beat1 is active
        // again.
        flip = !flip;
    }

    void FixedUpdate()
    {
        //if the timer not on then start the timer
        //also when the flip is done inside the timer, the bool timerOn is switched false to repeat the timer
        if (timerOn == false)
        {
            // timerOn is set right after starting, so only one timer runs at a time; the next
            // starts in the first FixedUpdate after this one ends.
            StartCoroutine(flipTimer());
            timerOn = true;
        }
    }

    IEnumerator flipTimer()
    {
        yield return new WaitForSeconds(flipTime); //wait until the flip time has elapsed then
        Flip(); //flip the states of the platforms
            // Sound is chosen after Flip, so the first flip, which turns beat2 on, plays "on".
            if (flip == false){
        sounds.playSound("off"); //Audio
        }else{
            sounds.playSound("on"); //Audio
        }
        // With flipTime 2 the sets switch about every 2 seconds plus up to one fixed step.
        timerOn = false; //set the timer to false so it repeats
    }
}
