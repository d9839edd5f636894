using UnityEngine;
using UnityEngine.SceneManagement;

public class PreOtherworldMusic : MonoBehaviour
{
    public AudioSource preOtherworldMusic;
    public bool fadeIn;

    // Use this for initialization
    void Start()
    {
        // A deactivated object gets no trigger callbacks, so this music zone stops working after
        // that act's otherworld is done.
        if (SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("ACTI_otherworldComplete") == 1)
        {
            this.gameObject.SetActive(false);
        }

        if (SceneManager.GetActiveScene().name == "ACT II - Level I" && PlayerPrefs.GetFloat("ACTII_otherworldComplete") == 1)
        {
            this.gameObject.SetActive(false);
        }

        if (SceneManager.GetActiveScene().name == "ACT III - Level I" && PlayerPrefs.GetFloat("ACTIII_otherworldComplete") == 1)
        {
            this.gameObject.SetActive(false);
        }
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {

            // The isPlaying checks stop a fade-in from starting on music that is already playing,
            // and a fade-out from starting on music that is silent.
            if (fadeIn)
            {
                if (!preOtherworldMusic.isPlaying)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(1, "in", preOtherworldMusic));
                }
            }
            else
            {
                if (preOtherworldMusic.isPlaying)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(1, "out", preOtherworldMusic));
                }
            }

        }
    }

    

}
