/*
 * Toggles pause from the Escape key, from PressedPause, or from the static unpause request.
 * Pausing stops time and audio and shows the cursor, the menu elements and the MainMenuControls on
 * this object. Resuming undoes each step and restores the time scale saved at pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseGame : UI_ButtonClick
{
    public GameObject elements;
    ButtonControls[] bcArray;

    public static bool paused;
    /// <summary>
    /// Time scale before pausing, restored on resume so a scene running slowed stays slowed; the
    /// normal 1 until a pause saves it.
    /// </summary>
    float savedTimeScale = 1f;
    public static bool unpause;

    bool pressedAnything;

    void Start()
    {
        AudioListener.pause = false;
        Cursor.visible = false;
    }

    public void PressedPause()
    {
        if(!paused)
        {
            paused = true;
            Pause();
        }
        else
        {
            paused = false;
            UnPauseGame();
        }
    }

    void Update()
    {
        // Update keeps running while timeScale is 0, so Escape also resumes.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!paused)
            {
                paused = true;
                Pause();
            }
            else
            {
                paused = false;
                UnPauseGame();
            }
        }

        // Lets other code resume the game by setting this flag; it is consumed on the next frame.
        if(unpause)
        {
            paused = false;
            UnPauseGame();
            unpause = false;
        }
    }
    
    void Pause()
    {
        Cursor.visible = true;
        // Saved before time is set to 0; the paused check in each caller keeps Pause from running
        // twice in a row, which would save 0.
        savedTimeScale = Time.timeScale;
        GetComponent<MainMenuControls>().enabled = true;
        Time.timeScale = 0f;
        AudioListener.pause = true;

        elements.SetActive(true);
    }

    void UnPauseGame()
    {
        Cursor.visible = false;
        Time.timeScale = savedTimeScale;
        GetComponent<MainMenuControls>().enabled = false;
        AudioListener.pause = false;

        elements.SetActive(false);
    }
}
