/*
 * When the player reaches the end trigger, stores a checkpoint position and a completion flag for
 * whichever of the three Otherworld scenes is active. It then sets three intro-skip flags to 1 and
 * loads the scene two build indices earlier.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Otherworld_Level1End : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Scene names must match exactly; any other scene writes no checkpoint or completion
            // flag but still sets the skip flags and loads.
            if (SceneManager.GetActiveScene().name == "ACT I - Otherworld")
            {
                Checkpoint.SetPositionInPrefs(200, 40.53f, 0);
                PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
            }
            else if (SceneManager.GetActiveScene().name == "ACT II - Otherworld")
            {
                Checkpoint.SetPositionInPrefs(13, 43, 0);
                PlayerPrefs.SetFloat("ACTII_otherworldComplete", 1);
            }
            else if (SceneManager.GetActiveScene().name == "ACT III - Otherworld")
            {
                Checkpoint.SetPositionInPrefs(284.1868f, -141.4726f, 0);
                PlayerPrefs.SetFloat("ACTIII_otherworldComplete", 1);
            }

            if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1)
            {
                PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
            }

            if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1)
            {
                PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
            }

            if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
            {
                PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
            }

            // Application.loadedLevel is the current build index, so the return scene must sit two
            // slots before this Otherworld scene.
            LevelLoader.Load(Application.loadedLevel - 2);
        }
    }
    
}
