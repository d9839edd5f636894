/*
 * Flickers a sprite's alpha between its starting alpha and alphaTo. After a random start delay, a
 * self-rescheduling coroutine toggles the transToAlpha/transToOriginal pair. It uses a fixed
 * smoothTime period in smooth mode and a random period otherwise. Update applies the current
 * target each frame, by lerping in smooth mode and by snapping otherwise. shouldFlicker gates only
 * this per-frame step; the coroutine keeps toggling.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/LightFlicker")]
public class LightFlicker : MonoBehaviour
{
    public bool shouldFlicker = true;

    public bool smoothFlicker;
    public float smoothSpeed;
    public float smoothTime;

    public float normalFlickerSpeedMin;
    public float normalFlickerSpeedMax;

    public float timeDelayMin;
    public float timeDelayMax;

    public float alphaTo;

    bool flickering;

    bool transToOriginal;
    bool transToAlpha;
    float startAlpha;

    SpriteRenderer spriteRenderer;

    void Start()
    {
        StartCoroutine(FlickCoroutine());

        // Read before any flicker, so it holds the sprite's authored alpha.
        startAlpha = GetComponent<SpriteRenderer>().color.a;

        // Smooth mode starts heading to alphaTo. In normal mode both flags stay false until the
        // first toggle sets transToAlpha.
        if (smoothFlicker) {
            transToAlpha = true;
        }

        // FlickCoroutine yields before it uses spriteRenderer, so this assignment comes in time.
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Waits a random delay, then turns on flickering for good and starts the one flicker loop.
    /// </summary>
    IEnumerator FlickCoroutine()
    {
        yield return new WaitForSeconds(Random.Range(timeDelayMin, timeDelayMax));
        flickering = true;
        StartCoroutine(smoothFlicker ? SmoothFlickCoroutine() : NormalFlickerCoroutine());
    }

    /// <summary>
    /// Toggles direction every smoothTime seconds and reschedules itself, so the loop runs for as
    /// long as the object lives.
    /// </summary>
    IEnumerator SmoothFlickCoroutine()
    {
        yield return new WaitForSeconds(smoothTime);

        if (transToAlpha) {
            transToOriginal = true;
            transToAlpha = false;
        }
        else
        {
            transToAlpha = true;
            transToOriginal = false;
        }

        StartCoroutine(SmoothFlickCoroutine());
    }

    IEnumerator NormalFlickerCoroutine()
    {
        // A new random period is drawn each cycle, e.g. between 0.05 and 0.2 s.
        yield return new WaitForSeconds(Random.Range(normalFlickerSpeedMin, normalFlickerSpeedMax));

        if (transToAlpha) {
            transToOriginal = true;
            transToAlpha = false;
        }
        else
        {
            transToAlpha = true;
            transToOriginal = false;
        }

        StartCoroutine(NormalFlickerCoroutine());
    }

    /// <summary>
    /// Runs every frame, easing the alpha toward the target the loop last chose.
    /// </summary>
    void FlickerSmooth()
    {
        if (transToAlpha) {
            // Keeps the current RGB and moves deltaTime*smoothSpeed of the remaining gap per
            // frame, e.g. about 8% at 60 fps with smoothSpeed 5. It therefore nears the target
            // without landing on it.
            spriteRenderer.color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaTo), Time.deltaTime * smoothSpeed);
        }
        else if (transToOriginal)
        {
            spriteRenderer.color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, startAlpha), Time.deltaTime * smoothSpeed);
        }
    }

    /// <summary>
    /// Like FlickerSmooth, but jumps straight to the target alpha.
    /// </summary>
    void FlickerNormal()
    {
        if (transToAlpha) {
            spriteRenderer.color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, alphaTo);
        }
        else if (transToOriginal)
        {
            spriteRenderer.color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, startAlpha);
        }
    }

    void Update()
    {
        // When this is false the alpha stays wherever it last was.
        if (!shouldFlicker)
            return;

        if (flickering)
        {
            if (smoothFlicker) {
                FlickerSmooth();
            }
            else
            {
                FlickerNormal();
            }
        }
    }
}
