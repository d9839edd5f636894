/*
 * A fullscreen option whose label, written in the language stored under the Language key, holds
 * the pending value. Toggle flips the label between the fullscreen and windowed words.
 * SetFullscreen reads the label back to set Screen.fullScreen and then redraws the label from the
 * actual state. SetFullscreen runs on Enter, E or gamepad button 2 while the entry is selected,
 * and on PressedAccept, which Start subscribes to and OnDestroy removes.
 */
using UnityEngine;

public class Options_Fullscreen : MonoBehaviour {

	UnityEngine.UI.Text text;
	public OptionsMenuOneControl omoc;

	bool gamepadUp;
	bool gamepadDown;
	bool gamepadRight;
	bool gamepadLeft;
	bool canPadRegister = true;

	// Use this for initialization
	void Start () {
		text = GetComponent<UnityEngine.UI.Text>();
		SetTextLanguages();
		OptionsMenuOneControl.PressedAccept += new OptionsMenuOneControl.PressedAcceptEventHandler(SetFullscreen);
	}

	/// <summary>
	/// Re-enabling redraws the label from Screen.fullScreen, which throws away any toggle that was
	/// never applied.
	/// </summary>
	void OnEnable()
	{
		text = GetComponent<UnityEngine.UI.Text>();
		SetTextLanguages();
	}

	void OnDestroy()
	{
		// Removal works with a new delegate because delegates for the same method and target
		// compare equal.
		OptionsMenuOneControl.PressedAccept -= new OptionsMenuOneControl.PressedAcceptEventHandler(SetFullscreen);
	}

	public void Toggle()
	{
		// The label, in the stored language, is the state.
		ToggleLanguages();
	}

	public void SetFullscreen()
	{
		SetFullscreenLanguages();
	}

	// Update is called once per frame
	void Update () {
		if(omoc.selected)
		{
			// Any left or right key flips the label; with only two states, direction does not
			// matter.
			if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) ||Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow) || gamepadLeft || gamepadRight)
			{
				Toggle();
				gamepadLeft = false;
				gamepadRight = false;
			}
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Joystick1Button2))
			{
				SetFullscreen();
			}

		}
	}

	void SetTextLanguages()
	{
		// A language name not listed here only prints a message and leaves the label unchanged;
		// when the key is missing, "English" is used.
		switch(PlayerPrefs.GetString("Language","English"))
		{
		case "English":
			if(Screen.fullScreen)
				text.text = "Fullscreen";
			else
				text.text = "Windowed";
			break;
		case "Simplified Chinese":
			if(Screen.fullScreen)
				text.text = "全屏";
			else
				text.text = "窗口化";
			break;
		case "French":
			if(Screen.fullScreen)
				text.text = "Plein écran";
			else
				text.text = "Fenêtré";
			break;
		case "German":
			if(Screen.fullScreen)
				text.text = "Vollbildschirm";
			else
				text.text = "Fensteransicht";
			break;
		case "Russian":
			if(Screen.fullScreen)
				text.text = "Полноэкранный";
			else
				text.text = "Оконный";
			break;
		case "Spanish":
			if(Screen.fullScreen)
				text.text = "Pantalla completa";
			else
				text.text = "Modo ventana";
			break;
		default:
			print("Problem with language selection");
			break;
		}
	}

	void ToggleLanguages()
	{
		switch(PlayerPrefs.GetString("Language","English"))
		{
		case "English":
			// Any label other than this language's fullscreen word counts as windowed. For
			// example, "Fullscreen" left over while German is stored does not match
			// "Vollbildschirm", so it becomes "Vollbildschirm".
			if(text.text == "Fullscreen")
				text.text = "Windowed";
			else 
				text.text = "Fullscreen";
			break;
		case "Simplified Chinese":
			if(text.text == "全屏")
				text.text = "窗口化";
			else 
				text.text = "全屏";
			break;
		case "French":
			if(text.text == "Plein écran")
				text.text = "Fenêtré";
			else
				text.text = "Plein écran";	
			break;
		case "German":
			if(text.text == "Vollbildschirm")
				text.text = "Fensteransicht";
			else
				text.text = "Vollbildschirm";
			break;
		case "Russian":
			if(text.text == "Полноэкранный")
				text.text = "Оконный";
			else
				text.text = "Полноэкранный";
			break;
		case "Spanish":
			if(text.text == "Pantalla completa")
				text.text = "Modo ventana";
			else
				text.text = "Pantalla completa";
			break;
		default:
			print("Problem with language selection");
			break;
		}
	}

	void SetFullscreenLanguages()
	{
		switch(PlayerPrefs.GetString("Language","English"))
		{
		case "English":
			// Only a label equal to the stored language's fullscreen word sets fullscreen; any
			// other text, including a word from another language, sets windowed.
			if(text.text == "Fullscreen")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
		case "Simplified Chinese":
			if(text.text == "全屏")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
		case "French":
			if(text.text == "Plein écran")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
		case "German":
			if(text.text == "Vollbildschirm")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
		case "Russian":
			if(text.text == "Полноэкранный")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
		case "Spanish":
			if(text.text == "Pantalla completa")
				Screen.fullScreen = true;
			else
				Screen.fullScreen = false;
			break;
		default:
			print("Problem with language selection");
			break;
		}
		SetTextLanguages();
	}
}
