/*
 * Base for the game's UI buttons. It tints and enlarges a button while a pointer is over it or it
 * is pressed, and restores color and scale on exit or disable. It tracks mouseIn, which subclasses
 * read to keep repeating input. A pointer exit calls the virtual OnButtonOut, which raises
 * ButtonClicked, so clicks are reported on leaving rather than on press. Tweens ignore the time
 * scale, so buttons still animate while time is paused.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ButtonClick : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public Color colTo, colFrom;
	
	public bool mouseIn;
	
	public delegate void ButtonClickedEventHandler ();
	public event ButtonClickedEventHandler ButtonClicked;

	public delegate void ButtonOutEventHandler ();
	public event ButtonOutEventHandler ButtonOut;

	public delegate void NotificationResumeClickedEventHandler ();
	public static event NotificationResumeClickedEventHandler NotificationResumeClicked;

	void Start()
	{

	}

	//Kad se UI aktivira resetuj scale i boju
	void OnEnable()
	{
		// Buttons whose name contains "Half" keep their inspector colors even when transparent;
		// others get default blue shades for any color whose alpha is 0.
		if(!name.Contains("Half"))
		{
			if(colTo.a == 0f)
			{
				colTo = new Color32(47,159,215,255);
			}
			
			if(colFrom.a == 0f)
			{
				colFrom = new Color32(16,63,86,255);
			}
		}
		mouseIn = false;
		
		// The 0.01 s tweens and the direct assignments below put the rest look in place at once,
		// replacing the effect of any tween still running.
		iTween.ColorTo (gameObject, iTween.Hash ("color", colFrom, "time", 0.01f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.01f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		GetComponent<Image> ().color = colFrom;
		
		transform.localScale = Vector3.one;
	}

	public void OnPointerEnter ( PointerEventData data )
	{
		mouseIn = true;
		
		iTween.ColorTo (gameObject, iTween.Hash ("color", colTo, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		
		iTween.ScaleAdd (gameObject, iTween.Hash ("amount", new Vector3(0.05f, 0.05f, 0.05f), "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
	}

	public void OnPointerExit ( PointerEventData data )
	{
		// OnButtonOut clears mouseIn at once, and MouseOut clears it again after 0.01 s of real
		// time.
		StartCoroutine (MouseOut ());
		
		iTween.ColorTo (gameObject, iTween.Hash ("color", colFrom, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		
		OnButtonOut ();
	}

	void CheckInput()
	{

	}


	IEnumerator MouseOut()
	{
		yield return StartCoroutine (WaitForRealSeconds(0.01f));
		
		mouseIn = false;
	}

	
	/// <summary>
	/// Measures real time, so the wait still ends when Time.timeScale is 0; it checks once per
	/// frame.
	/// </summary>
	IEnumerator WaitForRealSeconds ( float time )
	{
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return new WaitForSeconds(0f);
		}
	}

	void Update () 
	{
		CheckInput ();
	}

	/// <summary>
	/// Subclasses call this first; the mouseIn it sets is what keeps the steering buttons' loops
	/// running.
	/// </summary>
	public virtual void OnButtonPressed ()
	{
		mouseIn = true;
		
		iTween.ColorTo (gameObject, iTween.Hash ("color", colTo, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		
		iTween.ScaleAdd (gameObject, iTween.Hash ("amount", new Vector3(0.05f, 0.05f, 0.05f), "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
	}

	public virtual void OnButtonOut ()
	{
		iTween.ColorTo (gameObject, iTween.Hash ("color", colFrom, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.1f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
		
		// ButtonClicked is raised here, on button out, not when the button is pressed.
		if (ButtonClicked != null) 
		{
			ButtonClicked ();
		}
		
		mouseIn = false;
	}
	
	//Resetuj boju i scale dugmeta kada se deaktivira
	void OnDisable()
	{
		GetComponent<Image> ().color = colFrom;
		transform.localScale = Vector3.one;
	}

}
