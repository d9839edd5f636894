/*
 * Yes/no confirmation for a new game. On enable it preselects yes and disables the listed buttons
 * and MainMenuControls so they ignore input. A positive horizontal axis selects no and a negative
 * one selects yes. Yes wipes prefs except Language and reloads the scene. No re-enables those
 * controls and hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DumbFreakingFade : MonoBehaviour {

	public Image yes;
	public Image no;
	public ButtonControls[] bc;
	public MainMenuControls mmc;

	void OnEnable () 
	{
		yes.enabled = true;
		no.enabled = false;
		for(int i = 0; i < bc.Length; i++)
		{
			bc[i].enabled = false;
		}
		mmc.enabled = false;
	}
	
	void Update () 
	{
		if (Input.GetAxis ("Horizontal") > 0) 
		{
			yes.enabled = false;
			no.enabled = true;
		}
		if (Input.GetAxis ("Horizontal") < 0) 
		{
			yes.enabled = true;
			no.enabled = false;
		}
		// A mouse click counts only while Options_discardApply.isOver is set. Enter, E and gamepad
		// button 0 always confirm, and gamepad button 2 confirms only when that flag is not set.
		if(Options_discardApply.isOver)
		{
		    if(Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton0))
			{
				Clicked();
			}
		}
		else
		{
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton2))
			{
				Clicked();
			}
		}
	}

	public void Clicked()
	{
		if(yes.enabled)
		{
			string language = PlayerPrefs.GetString ("Language", "English");
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetString ("Language", language);
			LevelLoader.Load(Application.loadedLevel);
		}
		else
		{
			for(int i = 0; i < bc.Length; i++)
			{
				bc[i].enabled = true;
			}
			mmc.enabled = true;
			this.gameObject.SetActive(false);
		}
	}
}
