/*
 * Shows an objective banner. Any code can call the static ShowNewObjective, which sets shared
 * static fields. Update then fades the background to partial black and the texts to opaque, plays
 * the sound once, and starts a five-second timer that hides the banner again. Because the fields
 * are static, every instance reacts to the same call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewObjective : MonoBehaviour
{

    public Image background;
    public Text objectiveText;
    public Text changeableObjectiveText;
    static string newText;
    static bool showObjective;
    bool disableOnce;
    AudioSource objectiveSound;

    // Use this for initialization
    void Start()
    {
        // All three start fully transparent, so nothing shows until ShowNewObjective is called.
        background.color = new Color32(0, 0, 0, 0);
        objectiveText.color = new Color32(255, 255, 255, 0);
        changeableObjectiveText.color = new Color32(255, 255, 255, 0);
        objectiveSound = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Calling again while the banner is visible only replaces the text; the running timer is not
    /// restarted.
    /// </summary>
    public static void ShowNewObjective(string text)
    {
        showObjective = true;
        newText = text;
    }

    // Update is called once per frame
    void Update()
    {
        if (showObjective)
        {
            changeableObjectiveText.text = newText;

            // Each frame closes 3·deltaTime of the remaining gap, about 5% at 60 fps, and the
            // background settles at alpha 170 of 255.
            background.color = Color.Lerp(background.color, new Color32(0, 0, 0, 170), Time.deltaTime * 3);
            objectiveText.color = Color.Lerp(objectiveText.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3);
            changeableObjectiveText.color = Color.Lerp(changeableObjectiveText.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3);
            if (!disableOnce)
            {
                objectiveSound.Play();
                StartCoroutine(DisableObjective());
                disableOnce = true;
            }
        }
        else
        {

            background.color = Color.Lerp(background.color, new Color32(0, 0, 0, 0), Time.deltaTime * 3);
            objectiveText.color = Color.Lerp(objectiveText.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3);
            changeableObjectiveText.color = Color.Lerp(changeableObjectiveText.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3);

        }
    }
    
    IEnumerator DisableObjective()
    {
        yield return new WaitForSeconds(5);
        // Clearing disableOnce lets the next ShowNewObjective play the sound and start a new
        // timer.
        showObjective = false;
        disableOnce = false;
    }
}
