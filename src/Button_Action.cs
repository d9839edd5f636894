/*
 * Turns presses and pointer exits on a UI button into two static events, pressed and released.
 * Each is raised after the base class has run its own highlight and scale effects, and listeners
 * subscribe to the class rather than to an instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Button_Action : UI_ButtonClick {


	public delegate void ActionButtonPressedEventHandler();
	public static event ActionButtonPressedEventHandler ActionButtonPressed;

	public delegate void ActionButtonReleasedEventHandler();
	public static event ActionButtonReleasedEventHandler ActionButtonReleased;

	public override void OnButtonPressed ()
	{
		base.OnButtonPressed ();

		OnActionButtonPressed ();
	}

	void OnActionButtonPressed()
	{
		if (ActionButtonPressed != null)
		{
			ActionButtonPressed();
		}
	}

	public override void OnButtonOut ()
	{
		base.OnButtonOut ();

		OnActionButtonReleased();
	}

	void OnActionButtonReleased()
	{
		if (ActionButtonReleased != null)
		{
			ActionButtonReleased();
		}

	}

}
