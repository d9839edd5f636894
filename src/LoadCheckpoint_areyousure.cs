/*
 * A yes/no dialog: whichever of the yes and no images is enabled marks the current choice, and a
 * confirm key raises the matching event for subscribers. Enabling the dialog resets the choice to
 * no.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadCheckpoint_areyousure : MonoBehaviour {
	public Image yes;
	public Image no;

	private bool gamepadRight;
	private bool gamepadLeft;
	private bool canPadRegister = true;

	public delegate void ClickedButtonYesEventHandler ();
	public event ClickedButtonYesEventHandler ClickedYes;
	
	public delegate void ClickedButtonNoEventHandler ();
	public event ClickedButtonNoEventHandler ClickedNo;

	void OnEnable () {
		yes.enabled = false;
		no.enabled = true;
	}

	public void Clicked () {
		// If both images are enabled, yes wins. If neither is enabled, no event fires.
		if (yes.enabled) {
			OnClickedYes ();
		}
		else if (no.enabled) {
			OnClickedNo ();
		}
	}

	void Update () {
		if(Input.GetKeyDown (KeyCode.E) || Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.JoystickButton2) || Input.GetKeyDown (KeyCode.JoystickButton0)) {
			Clicked ();
		}
	}

	private void OnClickedYes () {

		if (ClickedYes != null) {
			ClickedYes ();
		}
	}

	private void OnClickedNo () {

		if (ClickedNo != null) {
			ClickedNo ();
		}
	}
}
