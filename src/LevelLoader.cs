/*
 * Loads the next scene through an intermediate scene named LoadingScene. Load stores the target
 * index in a static field, which survives the scene change, and starts the faded switch. In the
 * loading scene, Start begins an asynchronous load of the stored index, either right away or after
 * three seconds, and Update fades an overlay in as the load nears its end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
    public static int indexToLoad;
    public Image fadeToBlack;
    public bool delay;
    AsyncOperation aSync;

    /// <summary>
    /// Use this script for loading new scene with transition
    /// </summary>
    /// <param name="currentSceneIndex">Index of the current scene; the next one is loaded</param>
    public static void Load(int currentSceneIndex)
    {
        // For example, a call from scene 3 loads scene 4.
        indexToLoad = currentSceneIndex + 1;
        AutoFade.LoadLevel("LoadingScene", 1, 1, Color.black);
    }

    void Start()
    {
        if (delay == false)
        {
            if (SceneManager.GetActiveScene().name == "LoadingScene")
            {
                aSync = SceneManager.LoadSceneAsync(indexToLoad);
            }
        }
        else
        {
            StartCoroutine(DelayLoad());
        }
    }

    IEnumerator DelayLoad()
    {
        yield return new WaitForSeconds(3f);
        if (SceneManager.GetActiveScene().name == "LoadingScene")
        {
            aSync = SceneManager.LoadSceneAsync(indexToLoad);
        }
    }

    void Update()
    {
        // Once progress reaches 0.85, the overlay eases toward opaque each frame, covering the
        // switch.
        if (aSync != null && aSync.progress >= 0.85f)
        {
            fadeToBlack.color = Color.Lerp(fadeToBlack.color, new Color32(255, 255, 255, 255), Time.deltaTime * 5f);
        }
    }
}
