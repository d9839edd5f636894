/*
 * Steers right from a touch button. While the pointer stays in, a coroutine raises the shared
 * horizontal inputs of three controllers. Leaving the button, or having no touches on screen, sets
 * them back to zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class Button_Right : UI_ButtonClick {

	public delegate void TouchedRightEventHandler ();
	public static TouchedRightEventHandler TouchedRight;

	public override void OnButtonPressed ()
	{
		base.OnButtonPressed ();
		// The base call has just set mouseIn to true, and the loop in HandleInput needs that to
		// run at all.
		StartCoroutine(HandleInput());

		OnTouchedRight();
	}

	IEnumerator HandleInput()
	{
		// Rises by 0.5 each frame until the value goes above 1, so from 0 it stops at 1.5; a
		// release stops it sooner.
		while (mouseIn && PlayerBehaviourInterphaseI.horizontalInput <= 1f)
		{
				PlayerBehaviourInterphaseI.horizontalInput+=0.5f;
				PlayerBehaviour.horizontalInput+=0.5f;
				AirBalloonControls.horizontalAxis+=0.5f;

				yield return new WaitForSeconds(0f);
		}
	}

	public override void OnButtonOut ()
	{
		base.OnButtonOut ();

		PlayerBehaviourInterphaseI.horizontalInput = 0;
		PlayerBehaviour.horizontalInput = 0;
		AirBalloonControls.horizontalAxis = 0f;
	}

	void OnTouchedRight()
	{
		if(TouchedRight != null)
		{
			TouchedRight();
		}
	}

	/// <summary>
	/// Runs every frame, so with no touch on screen the inputs are zeroed even if no exit event
	/// arrived; this also zeroes values raised by any other steering button.
	/// </summary>
	void Update()
	{
		if(Input.touchCount == 0)
		{
			PlayerBehaviour.horizontalInput = 0;
			PlayerBehaviourInterphaseI.horizontalInput = 0;
			AirBalloonControls.horizontalAxis = 0f;
		}
	}

}
