/*
 * Turns presses and releases of this screen area into the static JumpButtonPressed and
 * JumpButtonReleased events, which any listener can subscribe to.
 */
using UnityEngine;

public class Mobile_JumpInput : UI_ButtonClick { 
	
	public delegate void JumpButtonPressedEventHandler ();
	public static event JumpButtonPressedEventHandler JumpButtonPressed;
	public delegate void JumpButtonReleasedEventHandler ();
	public static event JumpButtonReleasedEventHandler JumpButtonReleased;
	
	public void PressedHalfTheScreen() {
		OnJumpButtonPressed();
	}

	void OnJumpButtonPressed() {
		// With no subscribers the event is null, so the check turns the press into a no-op instead
		// of a null call.
		if (JumpButtonPressed != null) {
			JumpButtonPressed();
		}
	}

	public void ReleasedHalfTheScreen() {
		OnJumpButtonReleased();
	}

	void OnJumpButtonReleased() {
		if (JumpButtonReleased != null) {
			JumpButtonReleased();
		}
	}
}
