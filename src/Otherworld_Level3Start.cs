/*
 * Prepares level three on Start and marks it as started. If the intro-skip preference is 1, which
 * the debug flag nePustajIntro forces, it frees the camera and deactivates itself. Otherwise it
 * freezes the player and camera and swaps the turnOff and turnOn objects. Both paths unlock a
 * checkpoint and save. Half a second after the player enters its trigger, it enables player
 * movement, gliding, the camera, the killer and a new objective.
 */
using UnityEngine;
using System.Collections;

public class Otherworld_Level3Start : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetFloat("startedOtherworld3") != 1)
        {
            PlayerPrefs.SetFloat("startedOtherworld3", 1);
        }

        if (nePustajIntro) {
            PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);
        }

        // Once deactivated, this object's trigger no longer fires, so only the intro path reaches
        // StartOtherworld.
        if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") == 1) {
            Otherworld_Camera.cameraMove = true;
            gameObject.SetActive(false);
        } else {
            Otherworld_Camera.cameraMove = false;
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;
            foreach (GameObject g in turnOff) {
                if (g.activeSelf) {
                    g.SetActive(false);
                }
            }
            foreach (GameObject g in turnOn) {
                if (!g.activeSelf) {
                    g.SetActive(true);
                }
            }
        }


        Custom_SaveLoad.unlockedCheckpoints.Add("actIII_otherworld");
        Custom_SaveLoad.SaveData();
    }
    public GameObject killer;
    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player") {
			StartCoroutine(StartOtherworld());
        }
    }
    IEnumerator StartOtherworld() {
        yield return new WaitForSeconds(0.5f);

        HopeLightAppear.hopeLightShowUp = false;
        PlayerBehaviour.canPlyMove = true;
        PlayerBehaviour.notMovingButAnimating = false;
        PlayerBehaviour.canGlide = true;
        Otherworld3_Killer.moveKiller = true;
        Otherworld_Camera.cameraMove = true;
        NewObjective.ShowNewObjective("Escape Otherworld!");

        killer.SetActive(true);
    }
    [Header("RADI DEBUGINGA")]
    public bool nePustajIntro;
    public GameObject[] turnOff;
    public GameObject[] turnOn;
}
