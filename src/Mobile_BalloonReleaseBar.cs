/*
 * Stretches a bar's width to show how long the action button has been held while the balloon is
 * being driven, and collapses it to zero on release. The button events are subscribed on enable
 * and unsubscribed on disable.
 */
using UnityEngine;

public class Mobile_BalloonReleaseBar : MonoBehaviour {

	AirBalloonControls airControls;
	bool released;

	Vector3 startScale;


	void Start()
	{
		airControls = GetComponentInParent<AirBalloonControls>();
		startScale = transform.localScale;
	}
	void OnEnable()
	{
		Button_Action.ActionButtonPressed += Action;
		Button_Action.ActionButtonReleased += Released;
	}
	void OnDisable()
	{
		Button_Action.ActionButtonPressed -= Action;
		Button_Action.ActionButtonReleased -= Released;
	}

	void Action()
	{
		
		released = false;
	}
	void Released()
	{
		
		released = true;
	}


	void Update()
	{
		if(!released)
		{
			if(airControls.driving && airControls.pressedTimer <= 0.8f)
				transform.localScale = new Vector3(airControls.pressedTimer/3, startScale.y, startScale.z);
		}
		else
			transform.localScale = new Vector3(0, startScale.y, startScale.z);
	}
}
