/*
 * Plays named sound effects for the game. Start loads every clip from Resources into static fields
 * and takes the AudioSource on the same object. playSound maps a name to a clip and plays it once
 * with PlayOneShot, so sounds can overlap.
 */
using UnityEngine;

public class soundManager : MonoBehaviour {

    /// <summary>
    /// The clips are static, so every soundManager shares one set, and each instance's Start
    /// reloads it.
    /// </summary>
    public static AudioClip dash, slide, slash, jump, respawn;
    public static AudioClip despawn;
    public static AudioClip drop, impact, shuriken;
    public static AudioClip projectileTrapFire;
    public static AudioClip on, off;
    public static AudioClip fire;
    public AudioSource audioSrc;

    // Start is called before the first frame update
    void Start() {

        // Each clip is loaded from Resources/Sounds; a missing file leaves that clip null.
        dash = Resources.Load<AudioClip> ("Sounds/dash");
        slide = Resources.Load<AudioClip> ("Sounds/slide");
        slash = Resources.Load<AudioClip>("Sounds/slash");
        jump = Resources.Load<AudioClip> ("Sounds/jump");
        respawn = Resources.Load<AudioClip> ("Sounds/respawn");
        despawn = Resources.Load<AudioClip> ("Sounds/despawn");
        drop = Resources.Load<AudioClip> ("Sounds/drop");
        impact = Resources.Load<AudioClip> ("Sounds/impact");
        // The key projectileTrapFire uses the Bowtrigger file.
        projectileTrapFire = Resources.Load<AudioClip> ("Sounds/Bowtrigger");
        on = Resources.Load<AudioClip> ("Sounds/on");
        off = Resources.Load<AudioClip>("Sounds/off");
        fire = Resources.Load<AudioClip>("Sounds/8_bit_fire");
        shuriken = Resources.Load<AudioClip> ("Sounds/shuriken");

        audioSrc = GetComponent<AudioSource>();
    }

    public void playSound(string clip) {

        // Keys must match exactly; an unknown name matches no case and plays nothing.
        switch (clip) {
            case "dash":
                audioSrc.PlayOneShot(dash);
                break;
            case "slide":
                audioSrc.PlayOneShot(slide);
                break;
            case "slash":
                audioSrc.PlayOneShot(slash);
                break;
            case "jump":
                audioSrc.PlayOneShot(jump);
                break;
            case "respawn":
                audioSrc.PlayOneShot(respawn);
                break;
            case "despawn":
                audioSrc.PlayOneShot(despawn);
                break;
            case "drop":
                audioSrc.PlayOneShot(drop);
                break;
            case "impact":
                audioSrc.PlayOneShot(impact);
                break;
            case "shuriken":
                audioSrc.PlayOneShot(shuriken);
                break;
            case "projectileTrapFire":
                audioSrc.PlayOneShot(projectileTrapFire);
                break;
            case "on":
                audioSrc.PlayOneShot(on);
                break;
            case "off":
                audioSrc.PlayOneShot(off);
                break;
            case "fire":
                audioSrc.PlayOneShot(fire);
                break;
        }
    }
}
