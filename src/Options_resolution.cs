using UnityEngine;

public class Options_resolution : MonoBehaviour {

	Resolution[]resolutions;
	UnityEngine.UI.Text text;
	public int currentIndex;
	public OptionsMenuOneControl omoc;

	bool gamepadUp;
	bool gamepadDown;
	bool gamepadRight;
	bool gamepadLeft;
	bool canPadRegister = true;

	// Use this for initialization
	void Start () {
		text = GetComponent<UnityEngine.UI.Text>();
		text.text = Screen.width + "x" + Screen.height;
		// Start runs after OnEnable, so resolutions is already filled here.
		currentIndex = System.Array.FindIndex(resolutions, r => r.width == Screen.width && r.height == Screen.height);

		OptionsMenuOneControl.PressedAccept += new OptionsMenuOneControl.PressedAcceptEventHandler(SetCurrentResolution);
	}

	void OnEnable()
	{
		text = GetComponent<UnityEngine.UI.Text>();
		// Screen.resolutions is copied on enable; Previous and Next read the live list, which must
		// keep the same length.
		resolutions = Screen.resolutions;
		text.text = Screen.width + "x" + Screen.height;
		// The entry of the window's size (the screen's in fullscreen), which the label shows, starts selected.
		currentIndex = System.Array.FindIndex(resolutions, r => r.width == Screen.width && r.height == Screen.height);
	}

	void OnDestroy()
	{
		OptionsMenuOneControl.PressedAccept -= new OptionsMenuOneControl.PressedAcceptEventHandler(SetCurrentResolution);
	}

	public void PreviousResolution()
	{
		currentIndex--;
		if(currentIndex < 0)
			currentIndex = Screen.resolutions.Length-1;
		text.text = Screen.resolutions[currentIndex].width + "x" + Screen.resolutions[currentIndex].height;
	}

	public void NextResolution()
	{
		currentIndex++;
		if(currentIndex > Screen.resolutions.Length-1)
			currentIndex = 0;
		text.text = Screen.resolutions[currentIndex].width + "x" + Screen.resolutions[currentIndex].height;
	}

	public void SetCurrentResolution()
	{
		// Keeps the current fullscreen state so a resolution change doesn't switch windowed mode.
		bool isFullscreen = Screen.fullScreen;
		// Uses the list taken on enable, indexed by what Previous and Next chose; a window size not in
		// the list, left unchanged, has no entry to apply.
		if(currentIndex < 0)
			return;
		Screen.SetResolution(resolutions[currentIndex].width,resolutions[currentIndex].height,isFullscreen);
	}

	void Update()
	{
		if(omoc.selected)
		{
			if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
			{
				gamepadLeft = false;
				PreviousResolution();
			}
			if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)|| gamepadRight)
			{
				gamepadRight = false;
				NextResolution();
			}
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Joystick1Button2))
			{
				SetCurrentResolution();
			}
		}
	}
}
