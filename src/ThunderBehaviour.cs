/*
 * Shows a lightning flash by making the sprite opaque, flashing again 0.4 s later and fading it
 * out, with the thunder sound. With randomlyStrike it repeats after a random cooldown; otherwise
 * it waits for the static strike flag and clears it. When static changeBoyAndPly is set, the
 * strike hides the player sprite and shows the boy. 0.5 s after the second flash, the boy fades
 * out and the player fades back in.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/ThunderBehaviour")]
public class ThunderBehaviour : MonoBehaviour
{
    public bool randomlyStrike;
    public static bool strike;
    public static bool changeBoyAndPly;

    public float cooldownTimeMin;
    public float cooldownTimeMax;

    SpriteRenderer sr;

    bool cooldown;
    bool canStrike;

    public GameObject ply;
    public GameObject boy;
    bool resetPlyBoy;

    AudioSource thunder;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.color = new Color32(255, 255, 255, 0);

        canStrike = true;

        resetPlyBoy = false;

        thunder = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Random instances ignore strike; Thunderstrike clears canStrike and ResetStrike restores
        // it.
        if (randomlyStrike) {
            if (canStrike) {
                thunder.Play();

                Thunderstrike();
            }
        }
        else if (strike)
        {
            thunder.Play();

            Thunderstrike();
            // strike is static, so the first non-random instance to update consumes it.
            strike = false;
        }

        if (cooldown) {
            sr.color = Color.Lerp(sr.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3);
        }

        if (resetPlyBoy) {
            boy.GetComponent<SpriteRenderer>().color = Color.Lerp(boy.GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * 5);
            ply.GetComponent<SpriteRenderer>().color = Color.Lerp(ply.GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 255), Time.deltaTime * 5);
        }

        // Unity's Color equality is approximate, so this ends the fade once the asymptotic lerp
        // gets close to zero alpha.
        if (sr.color == new Color32(255, 255, 255, 0)) {
            cooldown = false;
        }
    }

    void Thunderstrike()
    {
        sr.color = new Color32(255, 255, 255, 255);
        cooldown = true;
        canStrike = false;

        if (changeBoyAndPly) {
            // FadeWall is switched off and stays off, since this file never re-enables it.
            ply.GetComponent<FadeWall>().enabled = false;
            ply.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
            boy.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }

        StartCoroutine(Thunderstrike2());

        if (randomlyStrike) {
            StartCoroutine(ResetStrike());
        }
    }

    IEnumerator Thunderstrike2()
    {
        yield return new WaitForSeconds(.4f);

        sr.color = new Color32(255, 255, 255, 255);
        cooldown = true;

        // Clearing the static flag after the second flash makes the swap happen once; the fade
        // back starts 0.5 s later.
        if (changeBoyAndPly) {
            StartCoroutine(ResetPlyAndBoy());
            changeBoyAndPly = false;
        }
    }

    IEnumerator ResetPlyAndBoy()
    {
        yield return new WaitForSeconds(.5f);
        resetPlyBoy = true;
    }

    IEnumerator ResetStrike()
    {
        yield return new WaitForSeconds(Random.Range(cooldownTimeMin, cooldownTimeMax));

        canStrike = true;

        // Only random mode reaches this, ending the fade-back lerp when the cooldown ends.
        resetPlyBoy = false;
    }
}
