using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// Touch button for moving left: it ramps the horizontal input down while held.
/// </summary>
public class Button_Left : UI_ButtonClick {

	public static TouchedLeftEventHandler TouchedLeft;

	public delegate void TouchedLeftEventHandler ();

	public override void OnButtonPressed ()
	{
		base.OnButtonPressed ();

		StartCoroutine(HandleInput());

		OnTouchedLeft();
	}

	IEnumerator HandleInput()
	{
		// Drops by 0.5 each frame until the value goes below -1, so from 0 it passes -0.5, -1.0
		// and stops at -1.5; a release stops it sooner.
		while (mouseIn && PlayerBehaviourInterphaseI.horizontalInput >= -1f)
		{
			PlayerBehaviourInterphaseI.horizontalInput-=0.5f;
			PlayerBehaviour.horizontalInput-=0.5f;
			AirBalloonControls.horizontalAxis-=0.5f;

			yield return new WaitForSeconds(0f);
		}
	}

	/// <summary>
	/// Releasing zeroes input for every controller, whatever the value was.
	/// </summary>
	public override void OnButtonOut ()
	{
		base.OnButtonOut ();

		PlayerBehaviourInterphaseI.horizontalInput = 0;
		PlayerBehaviour.horizontalInput = 0;
		AirBalloonControls.horizontalAxis = 0f;
	}

	void OnTouchedLeft()
	{
		if(TouchedLeft != null)
		{
			TouchedLeft();
		}
	}
}
