/*
 * Turns a group of shuriken-triggered switches into one shared toggle between two sets of tilemap
 * platforms. Every instance adds itself to a static registry in Awake, and OnEnable puts the red
 * tiles in their live state and the blue tiles in their faded state. A shuriken hit sets every
 * registered switch's flag to the opposite of the struck switch's flag. It then gives all of them
 * the same sprite and flips the struck switch's own tile groups.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class ExclamationMarkController : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scenes; Unity's null check on destroyed instances is what lets Awake
    /// prune them.
    /// </summary>
    public static List<ExclamationMarkController> switches = new List<ExclamationMarkController>();
    public GameObject redTiles;
    public GameObject blueTiles;
    public GameObject redOffTiles;
    public GameObject blueOffTiles;
    /// <summary>
    /// Kept equal across all switches by OnTriggerEnter2D; starts false, and true after an odd
    /// number of hits.
    /// </summary>
    bool isCollided = false;

    public Sprite onSprite;
    public Sprite offSprite;

    soundManager sounds; //Audio

    private void Awake()
    {
        sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>(); //Audio
        switches.Add(this);

        // Walks backwards so removing an entry does not shift the indices still to be checked.
        for (int i = switches.Count - 1; i >= 0; i--)
        {
            if (switches[i] == null)
            {
                switches.Remove(switches[i]);
            }
        }
    }

    private void OnEnable()
    {
        //active platforms at the start of their time are enabled
        redTiles.GetComponent<TilemapCollider2D>().enabled = true;
        redTiles.GetComponent<TilemapRenderer>().enabled = true;
        redOffTiles.GetComponent<TilemapRenderer>().enabled = false;

        //inactive platforms at the start of their time are disabled
        blueTiles.GetComponent<TilemapCollider2D>().enabled = false;
        blueTiles.GetComponent<TilemapRenderer>().enabled = false;
        blueOffTiles.GetComponent<TilemapRenderer>().enabled = true;
    }

    void HitZone()
    {
        // isCollided has already been toggled, so the first hit lands here and shows offSprite
        // with the "off" sound. The second hit takes the else branch.
        if (isCollided)
        {
            for(int i = 0; i < switches.Count; i++)
            {
                switches[i].GetComponent<SpriteRenderer>().sprite = offSprite;
            }
            sounds.playSound("off"); //Audio
        }
        else
        {
            for (int i = 0; i < switches.Count; i++)
            {
                // Uses this switch's onSprite and offSprite for every switch, not each switch's
                // own sprites.
                switches[i].GetComponent<SpriteRenderer>().sprite = onSprite;
            }
            sounds.playSound("on"); //Audio
        }
        
        //flip the states of being active of all the platforms
        redTiles.GetComponent<TilemapCollider2D>().enabled = !redTiles.GetComponent<TilemapCollider2D>().enabled;
        // Each flip inverts the current state rather than setting it, so two hits restore the
        // OnEnable layout.
        redTiles.GetComponent<TilemapRenderer>().enabled = !redTiles.GetComponent<TilemapRenderer>().enabled;
        redOffTiles.GetComponent<TilemapRenderer>().enabled = !redOffTiles.GetComponent<TilemapRenderer>().enabled;

        blueTiles.GetComponent<TilemapCollider2D>().enabled = !blueTiles.GetComponent<TilemapCollider2D>().enabled;
        blueTiles.GetComponent<TilemapRenderer>().enabled = !blueTiles.GetComponent<TilemapRenderer>().enabled;
        blueOffTiles.GetComponent<TilemapRenderer>().enabled = !blueOffTiles.GetComponent<TilemapRenderer>().enabled;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Shuriken")
        {
            if (isCollided == false)
            {
                for (int i = 0; i < switches.Count; i++)
                {
                    switches[i].isCollided = true;
                }
            }
            else
            {
                for (int i = 0; i < switches.Count; i++)
                {
                    switches[i].isCollided = false;
                }
            }
            
            // Runs after the flags change because HitZone picks the sprite and sound from the new
            // value.
            HitZone();
        }
    }
}
