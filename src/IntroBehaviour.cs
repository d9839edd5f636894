/*
 * Runs the interphase opening on a timeline of coroutines, which only set flags, while FixedUpdate
 * lerps the black background and two quote images from those flags. After 2 s the background fades
 * out, and quote1 shows from 6 s to 10 s and quote2 from 16 s to 20 s. Each fade-out queues a
 * thunder strike 1.5 s later. At 30 s a thunder swaps the player and boy sprites, between 33 and
 * 37 s the static timer makes HopeLightBehaviour appear, and at 35 s startGame is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/ACT I/Interphase/General/IntroBehaviour")]
public class IntroBehaviour : MonoBehaviour
{
    public static bool startGame;

    public Image bg;
    public Image quote1;
    public Image quote2;

    bool fadeOut;
    bool fadeIn1;
    bool fadeIn2;

    bool thunderOnce;

    void Start()
    {
        StartCoroutine(StartFadeouts());
        StartCoroutine(StartGame());
        StartCoroutine(ThunderInRoom());

        Mobile_PlayerBehaviourInterphase.canPlyMove = false;

        // Starts fully black with both quotes transparent, so the first fade-out reveals the
        // scene.
        bg.color = new Color32(0, 0, 0, 255);
        quote1.color = new Color32(255, 255, 255, 0);
        quote2.color = new Color32(255, 255, 255, 0);

        PlayerPrefs.SetFloat("poceo", 1);

        // Until the interphase is passed, this scene's build index is stored as the level to load.
        if (PlayerPrefs.GetFloat("PassedInterphase") != 1) {
            PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);
        }

        // Static flags survive scene loads, so appear and timer are reset here.
        HopeLightBehaviour.appear = false;

        timer = 0;
    }

    public static float timer;

    void Update()
    {
        timer += Time.deltaTime;

        // Sets appear every frame of the 33–37 s window; HopeLightBehaviour starts Appear only
        // once.
        if (timer >= 33 && timer <= 37)
        {
            HopeLightBehaviour.appear = true;
        }
    }

    void FixedUpdate()
    {
        if (fadeOut) {
            bg.color = Color.Lerp(bg.color, new Color32(0, 0, 0, 0), Time.deltaTime);
            quote1.color = Color.Lerp(quote1.color, new Color32(255, 255, 255, 0), Time.deltaTime * 2);
            quote2.color = Color.Lerp(quote2.color, new Color32(255, 255, 255, 0), Time.deltaTime * 2);

            // One Thunder per fade-out phase; FadeIn1 and FadeIn2 clear thunderOnce so the next
            // fade-out strikes again, at 3.5, 11.5 and 21.5 s.
            if (!thunderOnce) {
                StartCoroutine(Thunder());
                thunderOnce = true;
            }
        }

        if (fadeIn1) {
            bg.color = Color.Lerp(bg.color, new Color32(0, 0, 0, 255), Time.deltaTime);
            quote1.color = Color.Lerp(quote1.color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.7f);
        }

        if (fadeIn2) {
            bg.color = Color.Lerp(bg.color, new Color32(0, 0, 0, 255), Time.deltaTime);
            quote2.color = Color.Lerp(quote2.color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.7f);
        }
    }

    IEnumerator StartFadeouts()
    {
        yield return new WaitForSeconds(2f);

        fadeOut = true;

        StartCoroutine(FadeIn1());
    }

    IEnumerator FadeIn1()
    {
        yield return new WaitForSeconds(4f);

        // Also starts FadeOut at 10 s and FadeIn2 at 16 s, which queues another FadeOut at 20 s.
        fadeIn1 = true;
        fadeOut = false;
        thunderOnce = false;

        StartCoroutine(FadeOut());
        StartCoroutine(FadeIn2());
    }

    IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(4f);
        fadeOut = true;
        fadeIn1 = false;
        fadeIn2 = false;
    }

    IEnumerator FadeIn2()
    {
        yield return new WaitForSeconds(10f);

        fadeIn2 = true;
        fadeOut = false;
        thunderOnce = false;

        StartCoroutine(FadeOut());
    }

    IEnumerator Thunder()
    {
        yield return new WaitForSeconds(1.5f);
        // A ThunderBehaviour without randomlyStrike plays the strike and clears this static flag.
        ThunderBehaviour.strike = true;
    }

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(35f);
        startGame = true;
    }

    IEnumerator ThunderInRoom()
    {
        yield return new WaitForSeconds(30f);
        // Set before the strike so Thunderstrike swaps the player and boy sprites.
        ThunderBehaviour.changeBoyAndPly = true;
        StartCoroutine(Thunder());

    }
}
