/*
 * At Start, caches a ButtonControls and an Image for each element and clears each control's
 * selected flag. Select forwards a press at an index to that control's Click. DeselectAll resets
 * the fade indices and firstTime, then calls UnHover on every element; it also runs whenever the
 * component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuControls : MonoBehaviour, IMenuControls {
	public bool pauseMenu;
	public GameObject [] elements;
	public OptionsMenuActivate oma;
	private ButtonControls [] controls;
	private Image [] hovers;
	private bool firstTime;

	private int currentHovered;
	private int fadeInIndex;
	private int fadeOutIndex;

	public static bool selectable;
	private bool deselectOnce;

	public GameObject optionsMenu;


	private bool gamepadUp;
	private bool gamepadDown;
	private bool gamepadLeft;
	private bool gamepadRight;
	private float timeElapsed;
	public GameObject areYouSure;
	private bool canPadRegister = true;

	// Use this for initialization
	void Start () {


		controls = new ButtonControls [elements.Length];
		hovers = new Image [elements.Length];
		for (int i = 0; i < elements.Length; i++) {
			controls[i] = elements[i].GetComponent<ButtonControls>();
			controls[i].selected = false;
			hovers[i] = elements[i].GetComponent<Image>();
		}

	}


	public void Hover (int controlIndex) {
	}

	public void UnHover (int controlIndex) {
	}

	/// <summary>
	/// controlIndex must lie within elements, and Start must already have filled controls.
	/// </summary>
	public void Select (int controlIndex) {
		controls [controlIndex].Click ();
	}

	public void DeselectAll() {
		firstTime = false;
		fadeInIndex = -1;
		fadeOutIndex = 0;
		for (int i = 0; i < elements.Length; i++) {
			UnHover(i);
		}
	}

	void OnDisable () {
		DeselectAll ();
	}


}
