/*
 * Fades a screen-wide tint up to opaque, loads a scene by build index or by name while the screen
 * is covered, then fades the tint away again. Both LoadLevel overloads go through Fade, which
 * creates the one overlay object with its AutoFade on first use, copies the timings and target
 * into it and raises shouldFadeOut. Update then moves alpha each frame: up while fading out,
 * loading at full cover and switching to shouldFadeIn, then down until clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
[AddComponentMenu("Scripts/Global/Other/AutoFade")]
public class AutoFade : MonoBehaviour
{
    public static bool shouldFadeIn;
    public static bool shouldFadeOut;
    /// <summary>
    /// overlay is the screen-wide tint; the first LoadLevel makes it at the origin and keeps it across loads.
    /// </summary>
    public static GameObject overlay;
    float fadeInTime;
    float fadeOutTime;
    int sceneIndex;
    string sceneName;
    float alpha;
    
    void Update()
    {
        if (shouldFadeOut)
        {
            // Example: fadeOutTime 0.5 with 0.02 s frames adds 0.04 a frame, so the load starts
            // after about 25 frames.
            alpha = Mathf.Clamp(alpha + Time.deltaTime / fadeOutTime, 0f, 1f);
            if (alpha >= 1f)
            {
                shouldFadeOut = false;
                shouldFadeIn = true;
                // The int overload passes a null name, so its index is used; the string overload's
                // index 0 is ignored.
                if (sceneName != null)
                    SceneManager.LoadScene(sceneName);
                else
                    SceneManager.LoadScene(sceneIndex);
            }
        }
        else if (shouldFadeIn)
        {
            alpha = Mathf.Clamp(alpha - Time.deltaTime / fadeInTime, 0f, 1f);
            if (alpha <= 0f)
                shouldFadeIn = false;
        }
        Color color = overlay.GetComponent<SpriteRenderer>().color;
        overlay.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, alpha);
    }

    public static void LoadLevel(int scene, float fadeOutTime, float fadeInTime, Color color)
    {
        Fade(scene, null, fadeOutTime, fadeInTime, color);
    }    

    public static void LoadLevel(string scene, float fadeOutTime, float fadeInTime, Color color)
    {
        Fade(0, scene, fadeOutTime, fadeInTime, color);
    }

    // Fades to the colour over fadeOutTime, loads the scene, fades back over fadeInTime; a call while a fade runs is ignored.
    static void Fade(int sceneIndex, string sceneName, float fadeOutTime, float fadeInTime, Color color)
    {
        // The flags are static, so a second call during a fade, from any scene, is dropped.
        if (overlay != null && (shouldFadeOut || shouldFadeIn))
            return;
        if (overlay == null)
        {
            overlay = new GameObject("AutoFade");
            overlay.AddComponent<SpriteRenderer>();
            overlay.AddComponent<AutoFade>();
            DontDestroyOnLoad(overlay);
        }
        AutoFade fade = overlay.GetComponent<AutoFade>();
        fade.fadeInTime = fadeInTime;
        fade.fadeOutTime = fadeOutTime;
        fade.sceneIndex = sceneIndex;
        fade.sceneName = sceneName;
        // Alpha is kept, so the new colour appears as the tint rises from where it stands.
        overlay.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, fade.alpha);
        shouldFadeIn = false;
        shouldFadeOut = true;
    }
}
