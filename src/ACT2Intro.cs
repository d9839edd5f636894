/*
 * Saves the active scene's build index under levelToLoad and deactivates this intro object when
 * the NePustajIntroAnimacijuLevel2 preference equals 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ACT2Intro : MonoBehaviour
{

    public GameObject startCheckpoint;
    Vector3 pos;

    public GameObject ply;

    
    void Start()
    {
        PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);

        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1)
        {
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
}
