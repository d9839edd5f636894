/*
 * Sets up the start of a scene. Start records the scene index in levelToLoad. When
 * NePustajIntroAnimacijuOtherworldLevel2 isn't 1, it locks the player, swaps the turnOff and
 * turnOn objects, and 1.5 s later Update waits for the player to be grounded before releasing
 * control, starting the camera and activating the killer. Otherwise the camera starts at once and
 * the object deactivates itself. In both branches a checkpoint is unlocked and the save data
 * written.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Otherworld_Level2Start : MonoBehaviour {

    bool startedTalking;
    public GameObject killer;
    public GameObject ply;

    public GameObject[] turnOff;
    public GameObject[] turnOn;

	void Start () {

        if(PlayerPrefs.GetFloat("startedOtherworld2") != 1)
        {
            PlayerPrefs.SetFloat("startedOtherworld2", 1);
        }

        PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);

        if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") == 1)
        {
            Otherworld_Camera.cameraMove = true;
            this.gameObject.SetActive(false);
        }
        else
        {
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;

            StartCoroutine(StartTalking());

            foreach(var g in turnOff)
            {
                if (g.activeSelf)
                {
                    g.SetActive(false);
                }
            }
            foreach(var g in turnOn)
            {
                if(!g.activeSelf)
                {
                    g.SetActive(true);
                }
            }
        }

        Custom_SaveLoad.unlockedCheckpoints.Add("actII_otherworld");

        Custom_SaveLoad.SaveData();
    }

    IEnumerator StartTalking()
    {
        yield return new WaitForSeconds(1.5f);
        startedTalking = true;
    }
	
	void Update ()
    {
        if(startedTalking && ply.GetComponent<PlayerBehaviour>().Grounded())
        {
            // Turns the player to face left (-1) as the chase begins.
            ply.GetComponent<PlayerBehaviour>().sideFacing = -1f;

            startedTalking = false;
            PlayerBehaviour.canPlyMove = true;
            PlayerBehaviour.notMovingButAnimating = false;

            Otherworld_MainKiller.moveKiller = true;
            Otherworld_Camera.cameraMove = true;

            killer.SetActive(true);
        }
	}
}
