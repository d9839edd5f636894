/*
 * Drives one door the player can stand at. Entering its trigger fades in e. A confirm key then
 * calls FadeInMenu on cc with the act number, or for otherworld and interphase doors opens the
 * shared dialog with player movement frozen. Yes on an otherworld door rebuilds saved progress for
 * that otherworld and loads its scene; yes on an interphase door loads build index 2. Escape or
 * joystick button 1 closes a menu opened here while the dialog is hidden. The three otherworld
 * doors take their locked state from prefs.
 */
using UnityEngine;

public class LoadDoorBehaviour : MonoBehaviour {
	public bool locked;
	 public GameObject whiteness; //Ovo je bijeli background oko door-a
	public GameObject keyhole;
	public GameObject e;
	public bool insideTrigger = false;
	bool activated = false;


	public CheckpointController cc;

	public bool interphase;
	public bool otherworld; //Ako je ovaj bool true to je samo vrata koja te vode u otherworld!
	private int otherworldBuildIndex;

	public LoadCheckpoint_areyousure areyousure;

	public GameObject act1;
	public GameObject act2;
	public GameObject act3;

	// Use this for initialization
	void Start () {
		areyousure.ClickedNo += this.NotSure;
		// A 0.001 s tween to alpha 0 makes e start out invisible.
		iTween.ColorTo (e, new Color32 (255, 255, 255, 0), 0.001f);

		// For these three names, locked follows the saved intro key: any value other than 1,
		// including an absent key, locks the door. Other doors keep the inspector value.
		if(this.name == "Door_OtherWorldACTI" || this.name == "Door_OtherWorldACTII" || this.name == "Door_OtherWorldACTIII") {
			if(this.name == "Door_OtherWorldACTI") {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
					locked = true;
				else locked = false;
				otherworldBuildIndex = 4;
			}
			else if(this.name == "Door_OtherWorldACTII") {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
					locked = true;
				else locked = false;
				otherworldBuildIndex = 6;
			}
			else if(this.name == "Door_OtherWorldACTIII") {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
					locked = true;
				else locked = false;
				otherworldBuildIndex = 8;
			}
		}

		// Only Start sets the keyhole colour: fully opaque when locked, transparent otherwise.
		if(locked) {
			keyhole.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
		} else {
			keyhole.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,0);
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.tag == "Player") {
			insideTrigger = true;
			// A locked door still records insideTrigger but never shows e.
			if(!locked) {
				iTween.ColorTo (e, new Color32 (255, 255, 255, 255), 0.3f);
			}
		}
	}

	void OnTriggerExit2D(Collider2D col) {
		if(col.gameObject.tag == "Player") {
			insideTrigger = false;
			if(!locked) {
				iTween.ColorTo (e, new Color32 (255, 255, 255, 0), 0.3f);
			}
		}
	}

	void Update () {
		if (insideTrigger) {
			if (Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.JoystickButton0) || Input.GetKeyDown (KeyCode.JoystickButton2)) {
				// activated stops the menu from reopening while it is open. Otherworld and
				// interphase doors clear it at once, so another press can reopen the dialog.
				if (!activated) {
					if(!locked) {
						if (this.gameObject.name == "Door_ACTI") {
							cc.FadeInMenu (1);
						} else if (this.gameObject.name == "Door_ACTII") {
							cc.FadeInMenu (2);
						} else if (this.gameObject.name == "Door_ACTIII") {
							cc.FadeInMenu (3);
						}
						activated = true;
						if(otherworld) {
							activated = false;
							areyousure.gameObject.SetActive(true);
							PlayerBehaviour.canPlyMove = false;
							// Removed first, so repeated presses before NotSure or OnDisable keep a
							// single subscription.
							areyousure.ClickedYes -= SureToLoadOtherworld;
							areyousure.ClickedYes += SureToLoadOtherworld;
						}						
						if(interphase) {
							activated = false;
							areyousure.gameObject.SetActive(true);
							PlayerBehaviour.canPlyMove = false;
							areyousure.ClickedYes -= SureToLoadInterphase;
							areyousure.ClickedYes += SureToLoadInterphase;
						}
					}
					// Any confirm press inside the trigger while not activated ends the frame
					// here, locked or not.
					return;
				}
			}
		}
		
		if (activated) {
			if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.JoystickButton1)) {
				// Closing is ignored while the dialog is visible. NotSure here drops any leftover
				// yes handler and restores movement.
				if (!areyousure.gameObject.activeSelf) {
					if (this.gameObject.name == "Door_ACTI") {
						cc.FadeOutMenu (1);
					} else if (this.gameObject.name == "Door_ACTII") {
						cc.FadeOutMenu (2);
					} else if (this.gameObject.name == "Door_ACTIII") {
						cc.FadeOutMenu (3);
					}
					activated = false;
					PlayerBehaviour.canPlyMove = true;
					NotSure();
				}
			}
		}
	}

	/// <summary>
	/// Example: a door with index 6 clears the otherworld checkpoints, keeps language and volume,
	/// rebuilds prefs through SetBoolsOtherworldII, restores the two values and loads build index
	/// 6. A door with otherworld set but a different name has index 0, so it skips the rebuild and
	/// loads 0.
	/// </summary>
	private void SureToLoadOtherworld() {
		if (otherworld) {
			CheckpointsGeneralOtherworld.ClearCheckPointsOtherworld();
			// Absent keys fall back to English and 10, so both keys are always written back.
			string language = PlayerPrefs.GetString ("Language", "English");
			int volume = PlayerPrefs.GetInt ("AudioVolume", 10);
			if(otherworldBuildIndex == 4) {
				SetBoolsOtherworldI();
			}
			if(otherworldBuildIndex == 6) {
				SetBoolsOtherworldII();
			}
			if(otherworldBuildIndex == 8) {
				SetBoolsOtherworldIII();
			}
			PlayerPrefs.SetString ("Language", language);
			PlayerPrefs.SetInt ("AudioVolume", volume);
			LevelLoader.Load(otherworldBuildIndex);
		} 
	}

	private void SureToLoadInterphase() {
		if(interphase) {
			PlayerPrefs.SetFloat("poceo", 1);
			LevelLoader.Load(2);
		}
	}

	/// <summary>
	/// Called by the dialog's no event and by the close path. Removing a handler that is not
	/// subscribed has no effect on a C# event.
	/// </summary>
	private void NotSure() {
		areyousure.gameObject.SetActive (false);
		areyousure.ClickedYes -= SureToLoadInterphase;
		areyousure.ClickedYes -= SureToLoadOtherworld;
		PlayerBehaviour.canPlyMove = true;
	}

	/// <summary>
	/// Removes every handler this door added, so a disabled door no longer reacts to the dialog.
	/// </summary>
	void OnDisable () {
		areyousure.ClickedYes -= SureToLoadInterphase;
		areyousure.ClickedYes -= SureToLoadOtherworld;
		areyousure.ClickedNo -= this.NotSure;
	}

	//##################################### Other World Scripts #####################################
	private void SetBoolsOtherworldI () {
		// This wipes every saved pref (SureToLoadOtherworld puts the language and volume back) and
		// then rebuilds the state as if acts before this otherworld were finished.
		PlayerPrefs.DeleteAll ();
		PlayerBehaviour.canGlide = true;
		// Right after DeleteAll every float key reads 0, so each guarded write in these methods
		// runs.
		if(PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1) 
			PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		if(PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
		if(PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1) 
			PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
		if(PlayerPrefs.GetFloat("RocksFallenAlready") != 1) 
			PlayerPrefs.SetFloat("RocksFallenAlready", 1);
		
		int br = 0;
		// Marks the names of the first 14 children of act1 in hierarchy order, or all of them if
		// there are fewer.
		foreach(Transform t in act1.transform) {
			if(br != 14) {
				PlayerPrefs.SetFloat( t.name, 1);				
				br++;
			} else {
				break;
			}
		}
		PlayerPrefs.SetFloat("poceo", 1);
	}

	private void SetBoolsOtherworldII () {
		PlayerPrefs.DeleteAll ();
		// Unlike the other two methods, this one sets canGlide to false.
		PlayerBehaviour.canGlide = false;
		if(PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1) 
			PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		if(PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
		if(PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1) 
			PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
		//ACT 1 STUFF
		if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);	
		if(PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1) 
			PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
		if(PlayerPrefs.GetFloat("ACTI_otherworldComplete") != 1) 
			PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
		if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
		if(PlayerPrefs.GetFloat("PomeriMovingWall") != 1) 
			PlayerPrefs.SetFloat("PomeriMovingWall", 1);
		
		int br = 0;
		// Same pattern with act2, capped at 16 children.
		foreach(Transform t in act2.transform) {
			if(br != 16) {
				PlayerPrefs.SetFloat( t.name, 1);				
				br++;
			} else {
				break;
			}
		}
		
		PlayerPrefs.SetFloat("poceo", 1);
	}

	private void SetBoolsOtherworldIII () {
		PlayerPrefs.DeleteAll ();
		PlayerBehaviour.canGlide = true;
		if(PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1) 
			PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
		if(PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
		if(PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1) 
			PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
		//ACT 1 STUFF
		if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);	
		if(PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1) 
			PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
		if(PlayerPrefs.GetFloat("ACTI_otherworldComplete") != 1) 
			PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
		if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
		if(PlayerPrefs.GetFloat("PomeriMovingWall") != 1) 
			PlayerPrefs.SetFloat("PomeriMovingWall", 1);
		
		if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1) 
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
		if(PlayerPrefs.GetFloat("ACTII_otherworldComplete") != 1) 
			PlayerPrefs.SetFloat("ACTII_otherworldComplete", 1);
		// BalloonListensCheckpoints ends at 0 here.
		if(PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 0) 
			PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0);
		
		PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0);
		
		int br = 0;
		// Same pattern with act3, capped at 18 children.
		foreach(Transform t in act3.transform) {
			if(br != 18) {
				PlayerPrefs.SetFloat( t.name, 1);				
				br++;
			} else {
				break;
			}
		}
		
		PlayerPrefs.SetFloat("poceo", 1);
	}
}
