/*
 * Handles a menu button that either opens a confirmation dialog before loading from a checkpoint,
 * or directly shows an act's panel and hides its own parent.
 */
using UnityEngine;

public class Button_SelectACT : UI_ButtonClick {

	public bool interphase;
	public GameObject act, buttons, selectArea, overshadow;
	public CheckpointController cc;

	public LoadCheckpoint_areyousure lc;

	public override void OnButtonPressed ()
	{
		base.OnButtonPressed ();

		if(interphase)
		{
			lc.gameObject.SetActive(true);
			lc.ClickedNo += No;
			lc.ClickedYes += Yes;
		}
		
		else
		{
			act.SetActive(true);
			buttons.SetActive(true);
			transform.parent.gameObject.SetActive(false);
			// The act number is the last character of the act object's name, so a name ending in 3
			// gives 3; only one trailing digit is read.
			int actNumber = int.Parse(act.name.Substring(act.name.Length - 1));
			cc.FadeInMenu(actNumber);
		}
	}

	public override void OnButtonOut ()
	{
		base.OnButtonOut ();


	}

	/// <summary>
	/// Removes both handlers before hiding the dialog so a later press doesn't add a second pair.
	/// </summary>
	void No()
	{
		lc.ClickedNo -= No;
		lc.ClickedYes -= Yes;
		lc.gameObject.SetActive(false);
	}

	void Yes()
	{
		PlayerPrefs.SetFloat("poceo", 1f);
		LevelLoader.Load(2);
	}
}
