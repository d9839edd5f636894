/*
 * A language picker over the languages array. On enable it finds the stored Language value
 * (English by default) in the array and shows it. Left and right step through the array, wrapping
 * at the ends, and AcceptLanguage, run on the confirm keys or PressedAccept, writes the chosen
 * name back. Options_Fullscreen reads this key when drawing its label.
 */
using UnityEngine;

public class Options_language : MonoBehaviour {

	public OptionsMenuOneControl omoc;
	UnityEngine.UI.Text text;
	public string[] languages;
	string currentLanguage;

	int currentIndex;

	bool gamepadUp;
	bool gamepadDown;
	bool gamepadLeft;
	bool gamepadRight;
	bool canPadRegister = true;

	// Use this for initialization
	void Start () {
		text = GetComponent<UnityEngine.UI.Text>();
		currentLanguage = PlayerPrefs.GetString("Language","English");
		// If the stored name is not in the array, currentIndex keeps its earlier value (0 at
		// first) while the label still shows the stored name. If the name appears more than once,
		// the last match wins.
		for(int i=0;i<languages.Length;i++)
		{
			if(languages[i] == currentLanguage)
			{
				currentIndex = i;
			}
		}
		text.text = currentLanguage;
		OptionsMenuOneControl.PressedAccept += new OptionsMenuOneControl.PressedAcceptEventHandler(AcceptLanguage);
	}

	void OnEnable()
	{
		text = GetComponent<UnityEngine.UI.Text>();
		currentLanguage = PlayerPrefs.GetString("Language","English");
		for(int i=0;i<languages.Length;i++)
		{
			if(languages[i] == currentLanguage)
			{
				currentIndex = i;
			}
		}
		text.text = currentLanguage;
	}

	void OnDestroy()
	{
		OptionsMenuOneControl.PressedAccept -= new OptionsMenuOneControl.PressedAcceptEventHandler(AcceptLanguage);
	}
	
	public void PreviousLanguage()
	{
		currentIndex--;
		if(currentIndex < 0)
			currentIndex = languages.Length-1;
		text.text = languages[currentIndex];
	}
	
	public void NextLanguage()
	{
		currentIndex++;
		// With four names, Next from index 3 wraps to 0.
		if(currentIndex > languages.Length-1)
			currentIndex = 0;
		text.text = languages[currentIndex];
	}
	
	void AcceptLanguage()
	{
		PlayerPrefs.SetString("Language",languages[currentIndex]);
	}

	void Update()
	{
		if(omoc.selected)
		{
			if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow) || gamepadLeft)
			{
				PreviousLanguage();
				gamepadLeft = false;
			}
			if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)|| gamepadRight)
			{
				NextLanguage();
				gamepadRight = false;
			}
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.E))
			{
				AcceptLanguage();
			}
		}
	}
}
