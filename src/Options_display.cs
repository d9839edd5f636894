/*
 * A display picker. It cycles an index over Display.displays and shows it as "Display n". On a
 * confirm key or PressedAccept, it stores the index in PlayerPrefs and re-applies the current
 * resolution in fullscreen. The index restarts at 0 every time the object is enabled.
 */
using UnityEngine;

public class Options_display : MonoBehaviour {

	UnityEngine.UI.Text text;
	public OptionsMenuOneControl omoc;
	Display[] displays;

	int currentIndex;

	bool gamepadUp;
	bool gamepadDown;
	bool gamepadRight;
	bool gamepadLeft;
	bool canPadRegister = true;

	// Use this for initialization
	void Start () {
		currentIndex = 0;
		text = GetComponent<UnityEngine.UI.Text>();
		displays = Display.displays;
		text.text = "Display " + currentIndex;
		OptionsMenuOneControl.PressedAccept += new OptionsMenuOneControl.PressedAcceptEventHandler(SelectDisplay);
	}

	void OnEnable()
	{
		currentIndex = 0;
		text = GetComponent<UnityEngine.UI.Text>();
		displays = Display.displays;
		text.text = "Display " + currentIndex;
	}

	void OnDestroy()
	{
		OptionsMenuOneControl.PressedAccept -= new OptionsMenuOneControl.PressedAcceptEventHandler(SelectDisplay);
	}
	
	/// <summary>
	/// Wraps around: with three displays, Previous from 0 gives 2, and Next from 2 gives 0.
	/// </summary>
	public void PreviousDisplay()
	{
		currentIndex--;
		if(currentIndex < 0)
			currentIndex = displays.Length -1;
		text.text = "Display " + currentIndex;
	}

	public void NextDisplay()
	{
		currentIndex++;
		if(currentIndex > displays.Length-1)
			currentIndex = 0;
		text.text = "Display " + currentIndex;
	}

	public void SelectDisplay()
	{
		PlayerPrefs.SetInt("UnitySelectMonitor",currentIndex);
		// Always passes true, so applying a display turns fullscreen on whatever the fullscreen
		// option shows.
		Screen.SetResolution(Screen.currentResolution.width,Screen.currentResolution.height,true);

	}

	// Update is called once per frame
	void Update () {
		if(omoc.selected)
		{
			if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
			{
				PreviousDisplay();
				gamepadLeft = false;
			}
			if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)|| gamepadRight)
			{
				NextDisplay();
				gamepadRight = false;
			}
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Joystick1Button2))
			{
				SelectDisplay();
			}
		}
	}
}
