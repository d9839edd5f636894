/*
 * Shows a tutorial image the first frame showTutorial is true. At the same time it hides the pause
 * object and stops player movement and sound. After a 0.1 s delay, the next action-button press
 * hides it and restores them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialEventManager : MonoBehaviour {

	Image imge;

	public bool showTutorial;

	float savedTimeScale;

	bool canDisableForGood;

	bool once;

	public GameObject pauseObj;

	// Use this for initialization
	void Start () 
	{
		imge = GetComponent<Image> ();

		imge.enabled = false;
	}

	void OnEnable()
	{
		Button_Action.ActionButtonPressed += InputPressed;
	}

	void OnDisable()
	{
		Button_Action.ActionButtonPressed -= InputPressed;
	}

	void InputPressed()
	{
		if(canDisableForGood)
		{
			pauseObj.SetActive(true);
			UnPauseGame();
			gameObject.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if(showTutorial && !once)
		{	
			// canDisableForGood stays false for 0.1 s, so presses during that window are ignored.
			StartCoroutine(Delay());

			pauseObj.SetActive(false);

			imge.enabled = true;

			Pause();

			once = true;
		}
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds (0.1f);

		canDisableForGood = true;
	}

	void Pause()
	{
		// Scene index 3 uses the mobile interphase player; every other scene uses PlayerBehaviour
		// and the balloon controls.
		if(Application.loadedLevel != 3)
		{
			PlayerBehaviour.DisablePlayerSound();
			PlayerBehaviour.canPlyMove = false;
			AirBalloonControls.canMove = false;
		}

		else
		{
			Mobile_PlayerBehaviourInterphase.DisablePlayerSound();
			Mobile_PlayerBehaviourInterphase.canPlyMove = false;
			
		}

		savedTimeScale = Time.timeScale;
		// The time scale is saved and set to 1, not 0, so the game keeps running; UnPauseGame
		// restores the saved value.
		Time.timeScale = 1f;
	}

	void UnPauseGame()
	{

		Mobile_PlayerBehaviour.canPlyMove = true;
		if(Application.loadedLevel != 3)
		{
			PlayerBehaviour.EnablePlayerSound();
			PlayerBehaviour.canPlyMove = true;
			AirBalloonControls.canMove = true;
		}

		else
		{
			Mobile_PlayerBehaviourInterphase.EnablePlayerSound();
			Mobile_PlayerBehaviourInterphase.canPlyMove = true;
		}


		Time.timeScale = savedTimeScale;
	}

	IEnumerator CheckCorrectIcon()
	{
		yield return new WaitForSeconds (5f);
	}
}
