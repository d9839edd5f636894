/*
 * Sets up the start of the Otherworld chase and stores this scene as levelToLoad. If the
 * NePustajIntroAnimacijuOtherworldLevel1 flag is 1, it skips the intro by disabling this object
 * and starting the camera. Otherwise it freezes the player and saves the actI_otherworld
 * checkpoint unlock. Once the player is grounded it returns control, starts the killer and the
 * camera, and fades the gradient to black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Otherworld_Level1Start : MonoBehaviour
{
    [Header("RADI DEBUGINGA")]
    public bool nePustajIntro;

    public SpriteRenderer gradient;
    bool showGradient;

    public GameObject ply;
    public GameObject killer;

    bool startedTalking = true;

    void Start()
    {
        if(PlayerPrefs.GetFloat("startedOtherworld1") != 1)
        {
            PlayerPrefs.SetFloat("startedOtherworld1", 1);
        }

        PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);

        // This Inspector toggle writes the skip flag to PlayerPrefs, so later runs skip the intro
        // even after the toggle is cleared.
        if (nePustajIntro)
        {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
        }

        if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") == 1)
        {
            gameObject.SetActive(false);
            Otherworld_Camera.cameraMove = true;
        }
        else
        {
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;

            Custom_SaveLoad.unlockedCheckpoints.Add("actI_otherworld");
            Custom_SaveLoad.SaveData();
        }
    }

    IEnumerator StartTalking()
    {
        yield return new WaitForSeconds(1.5f);

        startedTalking = true;
        CutsceneDialog.StartTalking();
    }

    void Update()
    {
        if (ply.GetComponent<PlayerBehaviour>().Grounded() && startedTalking)
        {
            // Clearing startedTalking first makes this release run once per true value.
            startedTalking = false;

            gradient.gameObject.SetActive(true);
            showGradient = true;
            PlayerBehaviour.canPlyMove = true;
            PlayerBehaviour.notMovingButAnimating = false;
            Otherworld_MainKiller.moveKiller = true;
            Otherworld_Camera.cameraMove = true;
            killer.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        if (showGradient)
        {
            gradient.color = Color.Lerp(gradient.color, new Color32(0, 0, 0, 255), Time.deltaTime * 4);
        }
    }
}
