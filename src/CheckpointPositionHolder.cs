/*
 * Each instance is one checkpoint button in a UI menu. On enable it decides from its name and the
 * saved unlock list whether it is locked, takes its act from its parent's name, and subscribes to
 * a shared confirmation dialog. In Update, a left click on an unlocked button under the mouse
 * shows that dialog. A yes answer reaches every enabled button, but only the clicked one sets
 * selected. On the next Update that button writes its inspector-chosen flags, position and gravity
 * into PlayerPrefs, marks earlier checkpoints as reached, and loads a scene by build index.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointPositionHolder : MonoBehaviour {
	public GameObject act2cps;
	public GameObject act1cps;
	public Sprite lockedImage;
	public bool locked;
	[Header("Main Settings")]
	public bool deletePrefs;
	public bool canGlide;
	[Header("Settings - ACT I")]
	public bool disableAnimacijuIskakanja;
	public bool disableIntroCveceAnimaciju;
	public bool disableOtherworldIntro_actI;
	public bool velikiKamenJeVecPao;
	public bool velikiIMaliKamenSuPali;
	public bool zavrsioOtherworld;

	[Header("Settings - ACT II")]
	public bool disableIntroAnimacijuACT2;
	public bool movingWallPomeren;
	public bool disableOtherworldIntro_actII;
	public bool zavrsioOtherworld2;

	[Header("Settings - ACT III")]
	public bool pratiBalon;
	public bool nePratiBalon;
	public bool disableOtherworldIntro_actIII;
	public bool zavrsioOtherworld3;
	public bool failedTests;

	public Vector3 position;
	public int gravity;
	public bool selected;
	private int act;
	private bool loadOnce;
	public Vector3 cpPosition;
	private int otherworldBuildIndex;
	private RectTransform rect;
	private Image image;
	public GameObject areYouSure;
	/// <summary>
	/// Set only on the clicked instance, so SureToLoad lets just that button act on the shared yes
	/// event.
	/// </summary>
	private string clickedName = string.Empty;
	/// <summary>
	/// Static, so one click on any button blocks every button until NotSureToLoad sets it again.
	/// OnEnable also sets it whenever an unlocked button is enabled.
	/// </summary>
	private static bool canSelect;

	private static string nameS;
	
	public void UnlockCheckpoint () {
		// Adds the object's name to the list OnEnable reads and saves it, so the button shows
		// unlocked the next time it is enabled.
		Custom_SaveLoad.unlockedCheckpoints.Add(this.name);		
		Custom_SaveLoad.SaveData ();
		print ("dodao sam ime: " + this.name);
	}

	void OnEnable () {
		locked = true;
		nameS = this.name;
		otherworldBuildIndex = 0;
		// actI_cp0 is unlocked by name. Any other button is unlocked only if its exact name is in
		// the saved list.
		if(this.name == "actI_cp0") {
			locked = false;
		} else {
			foreach(string s in Custom_SaveLoad.unlockedCheckpoints) {
				if(s == this.name) {
					locked = false;
					break;
				}
			}
		}


		if(!locked) {
			canSelect = true;
		}

		rect = this.transform.GetComponent<RectTransform>();
		image = this.transform.GetComponent<Image>();

		// When the parent has none of these names, act keeps its previous value (0 on a fresh
		// instance). Without an otherworld index, Update then loads no scene for it.
		if (this.transform.parent.name == "ACT_1") {
			act = 1;
		}
		if(this.transform.parent.name == "ACT_2") {
			act = 2;		
		}
		if(this.transform.parent.name == "ACT_3") {
			act = 3;			
		}

		// Only the three exact otherworld names get a build index, and Update checks it before
		// act.
		if (this.name.Contains("otherworld")) {
			if(this.name == "actI_otherworld") {
				otherworldBuildIndex = 4;
			}
			else if(this.name == "actII_otherworld") {
				otherworldBuildIndex = 6;
			}
			else if(this.name == "actIII_otherworld") {
				otherworldBuildIndex = 8;
			}
		}

		if (locked) {
			this.GetComponent<Image>().sprite = lockedImage;
		}

		// Every enabled button subscribes to the same dialog and OnDisable removes the handlers,
		// so enable and disable must stay paired or a handler runs twice.
		areYouSure.GetComponent<LoadCheckpoint_areyousure> ().ClickedYes += this.SureToLoad;
		areYouSure.GetComponent<LoadCheckpoint_areyousure> ().ClickedNo += this.NotSureToLoad;
	}

	void OnDisable () {
		areYouSure.GetComponent<LoadCheckpoint_areyousure> ().ClickedYes -= this.SureToLoad;
		areYouSure.GetComponent<LoadCheckpoint_areyousure> ().ClickedNo -= this.NotSureToLoad;
	}

	private void SureToLoad() {
		if(this.name == clickedName) {
			CheckpointsGeneral.ClearCheckPoints();
			selected = true;
		}
	}

	/// <summary>
	/// Runs on every subscribed button, so all of them can be selected again after a no.
	/// </summary>
	private void NotSureToLoad() {

		canSelect = true;
		selected = false;
		areYouSure.SetActive(false);
	}

	public bool isMouseOver() {
		Vector2 mousePosition = Input.mousePosition;
		Vector3[] corners = new Vector3[4];
		
		// Corners come back as bottom-left, top-left, top-right, bottom-right. The half-open test
		// against corners 0 and 2 uses the pixel mouse position directly, so the rect's world
		// space has to match screen pixels.
		rect.GetWorldCorners(corners);
		
		if (mousePosition.x >= corners[0].x && mousePosition.x < corners[2].x &&
		    mousePosition.y >= corners[0].y && mousePosition.y < corners[2].y) {
			// Only the x scale is tweened: to 1.05 on hover and back to 1 otherwise. No new tween
			// starts once x equals the target exactly.
			if (this.transform.localScale.x != 1.05f) {
				iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.05f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuad));
			}
			return true;
		} else {
			if(this.transform.localScale.x != 1f) {
				iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuad));
			}
			return false;
		}

	}

	public void Select() {
		areYouSure.SetActive (true);
	}

	void Update ()
	{
		if (!locked) {
			if (canSelect) {
				// The first button whose Update sees the click clears the static canSelect, so the
				// other buttons skip the same click.
				if (isMouseOver () && Input.GetMouseButtonDown (0)) {
					canSelect = false;
					clickedName = this.name;
					Select ();
				}
			}
		}

		if (locked) {
			return;
		}
		
		// Runs every frame while selected. Each load path resets selected, but if act is 0 and
		// there is no otherworld index, it stays true and this block repeats.
		if(selected) {
			if(deletePrefs) {
				// Example: a stored volume of 7 is written back as 10. A volume of 0 leaves the
				// key absent after DeleteAll.
				int vol = PlayerPrefs.GetInt("AudioVolume");
				PlayerPrefs.DeleteAll();
				if(vol != 0) PlayerPrefs.SetInt("AudioVolume", 10);
			}
			// The static gets the opposite of this field, so a true field writes false.
			if(canGlide) {
				PlayerBehaviour.canGlide = false;
			} else {
				PlayerBehaviour.canGlide = true;
			}
			if(disableAnimacijuIskakanja) {
				// Each flag writes its key only when the flag is set and the stored value differs.
				// Cleared flags leave their keys untouched.
				if(PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1) 
					PlayerPrefs.SetFloat("NePustajIskakanjeVise", 1);
			}
			if(disableIntroCveceAnimaciju) {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimaciju") != 1) 
					PlayerPrefs.SetFloat("NePustajIntroAnimaciju", 1);
			}
			if(disableOtherworldIntro_actI) {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1) 
					PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1", 1);
			}


			if (velikiKamenJeVecPao) {
				if(PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1) 
					PlayerPrefs.SetFloat("FallenOnlyBigRock", 1);
			}

			if (velikiIMaliKamenSuPali) {
				if(PlayerPrefs.GetFloat("RocksFallenAlready") != 1) 
					PlayerPrefs.SetFloat("RocksFallenAlready", 1);
			}

			if (zavrsioOtherworld) {
				if(PlayerPrefs.GetFloat("ACTI_otherworldComplete") != 1) 
					PlayerPrefs.SetFloat("ACTI_otherworldComplete", 1);
			}


			if(disableIntroAnimacijuACT2) {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1) 
					PlayerPrefs.SetFloat("NePustajIntroAnimacijuLevel2", 1);
			}

			if(disableOtherworldIntro_actII) {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1) 
					PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2", 1);
			}

			if(movingWallPomeren) {
				if(PlayerPrefs.GetFloat("PomeriMovingWall") != 1) 
					PlayerPrefs.SetFloat("PomeriMovingWall", 1);
			}
			
			if (zavrsioOtherworld2) {
				if(PlayerPrefs.GetFloat("ACTII_otherworldComplete") != 1) 
					PlayerPrefs.SetFloat("ACTII_otherworldComplete", 1);
			}

			if (zavrsioOtherworld3) {
				if(PlayerPrefs.GetFloat("ACTIII_otherworldComplete") != 1) 
					PlayerPrefs.SetFloat("ACTIII_otherworldComplete", 1);
			}

			if (disableOtherworldIntro_actIII) {
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1) 
					PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3", 1);
			}
			
			// If both balloon flags are set, pratiBalon runs later and the stored value ends at 1.
			if (nePratiBalon) {
				if(PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 0) 
					PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0);
			}
			
			if(pratiBalon) {
				if(PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 1) 
					PlayerPrefs.SetFloat("BalloonListensCheckpoints", 1);
			}

			if(failedTests) {
				if(PlayerPrefs.GetInt("failedTests") != 1) 
					PlayerPrefs.SetInt("failedTests", 1);
			}
			
			// Runs before position and gravity are stored and before the scene load.
			UnlockPreviousCPS();
			
			PlayerPrefs.SetFloat("poceo", 1);
			Checkpoint.SetPositionInPrefs(position.x, position.y, position.z);
			Checkpoint.SetGravityInPrefs(gravity);
			
			
			// Otherworld buttons return here, so act never decides their scene.
			if(otherworldBuildIndex != 0) {
				LevelLoader.Load(otherworldBuildIndex);
				selected = false;
				return;
			}
			
			if(act == 1) {
				LevelLoader.Load(3);
				selected = false;
			}
			if(act == 2) {
				LevelLoader.Load(5);
				selected = false;
			}
			if(act == 3) {
				// Only these two act 3 names load build index 10. Every other act 3 button loads
				// 7.
				if(this.name == "actIII_cp22" || this.name == "actIII_cp23") {
					LevelLoader.Load(10);
				} else {
					LevelLoader.Load(7);
				}
				selected = false;
			}
		}
	}

	/// <summary>
	/// The name tests go from longest prefix down, because "actIII" also contains "actII" and
	/// "actI". Example: actIII_cp15 marks every child of act1cps and act2cps, then the keys
	/// actIII_cp15 down to actIII_cp1. No cp0 key is written, because the loop stops above 0.
	/// </summary>
	private void UnlockPreviousCPS() {
		if (this.gameObject.name.Contains("actIII")) {
			foreach(Transform t in act1cps.transform) {
				PlayerPrefs.SetFloat( t.gameObject.name, 1);				
			}
			foreach(Transform t in act2cps.transform) {
				PlayerPrefs.SetFloat( t.gameObject.name, 1);				
			}
			int cpNumber;
			// Two-digit suffixes parse here. For actIII_cp7 the last two characters "p7" fail, so
			// the else branch parses "7" alone. Otherworld names fail both parses and mark only
			// the earlier acts.
			if(int.TryParse(this.name.Substring(this.name.Length - 2), out cpNumber)) {
				for(int i = cpNumber; i > 0; i--) {
					PlayerPrefs.SetFloat("actIII_cp" + i.ToString(), 1);
				}				
			} else {
				if(!this.name.Contains("otherworld")) {
					cpNumber = int.Parse(this.name.Substring(this.name.Length - 1));
					for(int i = cpNumber; i > 0; i--) {
						PlayerPrefs.SetFloat("actIII_cp" + i.ToString(), 1);
					}							
				}
			}
		} else if (!this.gameObject.name.Contains("actIII") && this.gameObject.name.Contains("actII")) {
			foreach(Transform t in act1cps.transform) {
				PlayerPrefs.SetFloat( t.name, 1);				
			}
			int cpNumber;
			if(int.TryParse(this.name.Substring(this.name.Length - 2), out cpNumber)) {
				for(int i = cpNumber; i > 0; i--) {
					PlayerPrefs.SetFloat("actII_cp" + i.ToString(), 1);
				}				
			} else {
				if(!this.name.Contains("otherworld")) {
					cpNumber = int.Parse(this.name.Substring(this.name.Length - 1));
					for(int i = cpNumber; i > 0; i--) {
						PlayerPrefs.SetFloat("actII_cp" + i.ToString(), 1);
					}
				}
			}
			
		} else if (!this.gameObject.name.Contains("actIII") && !this.gameObject.name.Contains("actII") && this.gameObject.name.Contains("actI")) {
			int cpNumber;
			if(int.TryParse(this.name.Substring(this.name.Length - 2), out cpNumber)) {
				// Marks the children of act1cps in hierarchy order up to, but not including, this
				// button, so that order defines "earlier". If the button is not among them, every
				// child is marked.
				foreach(Transform t in act1cps.transform) {
					if(t.name != this.gameObject.name) {
						PlayerPrefs.SetFloat( t.name, 1);					
					} else {
						break;
					}
				}			
			} else {
				
				// actI_otherworld reaches neither loop and marks nothing.
				if(!this.name.Contains("otherworld")) {
					cpNumber = int.Parse(this.name.Substring(this.name.Length - 1));			
					foreach(Transform t in act1cps.transform) {
						if(t.name != this.gameObject.name) {
							PlayerPrefs.SetFloat( t.name, 1);					
						} else {
							break;
						}
					}
				}
			}
		}
	}
}
