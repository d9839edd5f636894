/*
 * Drives one menu button. Each frame it checks whether the pointer lies inside the button's
 * rectangle and tweens its colour and horizontal scale as hover feedback. While hovered, a confirm
 * key, the left mouse button or gamepad button 0 or 2 calls Click. The public bool flags choose
 * what Click does; every flag that is set runs, in order. Start caches the image, rect, highlight
 * colour and saved level index, and hides the continue button when the "poceo" pref is missing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonControls : MonoBehaviour {

	private RectTransform rect; 
	public bool pauseMenuControls;
	public bool exit;
	public bool newGame;
	public bool continueGame;
	public bool continueGamePause;
	public bool selected;
	public bool loadCheckpoint;
	public bool options;
	public bool selneraCheatZaOtkljucavanje;
	private int cheatTimesPressed;
	private float cheatTimer;
	public bool reloadCheckpoint;
	public bool mainMenu;
	private bool returnToMainMenu;

	public Text continueText;
	public GameObject confirmNewGameObj;

	private int levelToLoad;
	public OptionsMenuActivate oma;
	public GameObject optionsMenu;
	public GameObject loadCheckpointObjects;

	private Image img;
	private Color color;

	public bool isMouseOver()
	{
		Vector2 mousePos = Input.mousePosition;

		Vector3[] corners = new Vector3[4];
		rect.GetWorldCorners (corners);
		
		if (mousePos.x >= corners[0].x && mousePos.x < corners[2].x &&
		    mousePos.y >= corners[0].y && mousePos.y < corners[2].y) {
						// The tween starts only while the colour still differs, so it is not
						// restarted every frame while hovering. The object named "SoullessTitle"
						// gets no feedback but still reports hover.
						if (img.color != color && this.name != "SoullessTitle") {
							iTween.ColorTo (this.gameObject, iTween.Hash ("color", color, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuad));
							iTween.ScaleTo (this.gameObject,iTween.Hash("x",1.05f,"time",0.1f,"easetype",iTween.EaseType.easeInOutQuad));
								}
			return true;
				}
		// Leaving the button tweens it back to white and x scale 1, again only once the colour has
		// changed.
		if (img.color != Color.white && this.name != "SoullessTitle") {
						iTween.ColorTo (this.gameObject, iTween.Hash ("color", Color.white, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuad));
						iTween.ScaleTo (this.gameObject,iTween.Hash("x",1f,"time",0.1f,"easetype",iTween.EaseType.easeInOutQuad));
				}
		return false;
	}

	/// <summary>
	/// Replaces only the alpha and keeps the current RGB.
	/// </summary>
	private void Colorize(float a)
	{
		img.color = new Color (img.color.r, img.color.g, img.color.b, a);
	}

	void Start()
	{
		img = this.GetComponent<Image> ();
		// The highlight colour is given in 0–255 bytes and converted to a float colour.
		color = new Color32 (107, 125, 214, 255);
		rect = this.GetComponent<RectTransform> ();
		if(continueGame)
		{
			// Without the "poceo" key there is nothing to continue, so the button is deactivated
			// and its label greyed.
			if(!PlayerPrefs.HasKey("poceo"))
			{
				this.gameObject.SetActive(false);
				continueText.color = new Color32(100,100,100,255);
			}
		}
		// The level index is stored as a float and truncated here. Click loads one less, so a
		// stored 4.0 loads scene 3.
		levelToLoad = (int)PlayerPrefs.GetFloat ("levelToLoad");
    }

	void Update()
	{
        
        if (isMouseOver() == true)
        {
            selected = true;
            // Confirm inputs count only while the pointer is over this button.
            if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Space ) ||  Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown (0) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton2))
            {
                Click();
            }
        }
        if (isMouseOver() == true)
        {
           
            // Hovering clears MainMenuControls.selectable and, outside the pause menu, tells the
            // options activator that nothing is selected there.
            MainMenuControls.selectable = false;
            if (pauseMenuControls == false)
            {
                oma.IsNotSelected();
            }
            selected = true;
        }
	}
	
	 public void Click()
	{
		// The flags are checked with separate ifs, not else-if, so one button can fire several
		// actions in a single click.
		if(continueGamePause)
		{
			PauseGame.unpause = true;
		}
		if(exit)
		{
			Application.Quit();
		}
	    if(newGame)
		{
			// With no "poceo" key all prefs are wiped except Language (default "English"), and the
			// current scene reloads. Otherwise confirmNewGameObj asks first.
			if(!PlayerPrefs.HasKey("poceo"))
			{
				string language = PlayerPrefs.GetString ("Language", "English");
				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetString ("Language", language);
				LevelLoader.Load(Application.loadedLevel);
			}
			else
			{

				confirmNewGameObj.SetActive(true);
			}
		}

        if (continueGame)
        {
            LevelLoader.Load((levelToLoad - 1));
        }
       
        if (mainMenu)
        {
			PauseGame.unpause = true;
			CutsceneDialog.StopTalking ();
			// Main menu is scene index 1. Pause is lifted and cutscene speech stopped before
			// leaving.
			LevelLoader.Load(1);
		
        }
		if(reloadCheckpoint)
		{
			PauseGame.unpause = true;
			CutsceneDialog.StopTalking ();
			// Reloads the current scene through AutoFade with black as the fade colour.
			AutoFade.LoadLevel(Application.loadedLevel, 1, 1, Color.black);
		}
		if(loadCheckpoint)
		{
			loadCheckpointObjects.SetActive(true);
		}
		if(options)
		{
			optionsMenu.SetActive(true);
		}

		// The first click starts a timer that ticks once a second; clicks are counted until it ends.
		if(selneraCheatZaOtkljucavanje)
		{
			// The coroutine is started on CoroutineManager.Core, so it is owned by that object
			// rather than by this button.
			if(cheatTimesPressed == 0)
				CoroutineManager.Core.StartCoroutine(StartTimer ());
			
			cheatTimesPressed++;
			print("Klik: " +cheatTimesPressed);
		}
	}

	/// <summary>
	/// Each second this increments cheatTimer. At 17 it resets both counters and stops. At second
	/// 15, if 13 or 14 clicks have been counted (the first click included), it unlocks all
	/// checkpoints and stops. For example, 14 clicks within the first 15 seconds unlock them.
	/// </summary>
	IEnumerator StartTimer()
	{
		while (true) 
		{
			yield return new WaitForSeconds(1);
			print ("cheatTimer: " + cheatTimer);
			cheatTimer++;
			
			if(cheatTimer >= 17)
			{
				cheatTimesPressed = 0;
				cheatTimer = 0;
				break;
			}
			else if(cheatTimer == 15 && cheatTimesPressed < 15 && cheatTimesPressed >= 13)
			{
				print("Otkljucavam cps");
				CheckpointController.UnlockAllCheckpoints();
				break;
			}
			else if(cheatTimer == 10 && cheatTimesPressed < 10 && cheatTimesPressed >= 12 )
			{
				print("Pucam dva");
				break;
			}
			else if (cheatTimer == 5  && cheatTimesPressed < 5 && cheatTimesPressed >= 7)
			{
				print ("Pucam 1");
				break;
			}
		}
	}

    void OnDisable()
    {
    }
}
