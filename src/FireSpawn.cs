/*
 * A fire trap runs one chain of coroutines, each starting the next: Delay, End, Warning,
 * StartFire, then back to End. Delay waits delay, End shows the off sprite and Warning waits
 * cooldown and shows the on sprite. StartFire waits warning and spawns fire. With defaults of 1
 * and a starting timer T, the off sprite appears at 1+T, the on sprite at 2+T and fire at 3+T.
 * After that, each full cycle lasts cooldown+warning+active, as long as getTimer returns the
 * active value passed to setTimer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireSpawn : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite onSprite;
    public Sprite offSprite;
    public GameObject fire;
    public Fire fireTimer;
    public float cooldown = 1;
    public float warning = 1;
    public float delay = 1;
    public float active = 1;

    soundManager sounds;
    
    public bool infiniteFire;
    private bool fireSpawned;

    void Start()
    {
        sounds = GameObject.FindGameObjectWithTag("Audio").GetComponent<soundManager>();
        // Repeats the sprite setup OnEnable has already done.
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = offSprite;
    }

    /// <summary>
    /// Starts the one Delay chain: OnEnable runs before Start on first activation and again on each
    /// later activation, after deactivation has stopped the chain.
    /// </summary>
    void OnEnable()
    {
        spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = offSprite;
        StartCoroutine(Delay());
        
    }

    private IEnumerator StartFire()
    {
        yield return new WaitForSeconds(warning);
        // fireSpawned is set only when infiniteFire is on. In that case the chain stops here after
        // the first spawn, and later re-enables never spawn fire again.
        if (!fireSpawned)
        {
            spawnFire();
        }
        if (infiniteFire)
        {
            fireSpawned = true;
        }
        else
        {
            StartCoroutine(End());
        }

    }

    private IEnumerator Warning()
    {
        yield return new WaitForSeconds(cooldown);
        spriteRenderer.sprite = onSprite;
        StartCoroutine(StartFire());
    }

    private IEnumerator End()
    {
        // Waits for whatever fireTimer.getTimer() returns. spawnFire calls setTimer(active) just
        // before each spawn.
        yield return new WaitForSeconds(fireTimer.getTimer());
        spriteRenderer.sprite = offSprite;
        StartCoroutine(Warning());
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(delay);
        StartCoroutine(End());

    }

    private void spawnFire()
    {
        fireTimer.setTimer(active);

        // Fire appears 1.5 units along this object's local up axis.
        Instantiate(fire, gameObject.transform.position + transform.TransformDirection(Vector2.up) * 1.5f, gameObject.transform.rotation);
    }
}
