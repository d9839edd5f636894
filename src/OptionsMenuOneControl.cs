/*
 * One entry of an options menu. Each frame it tests whether the mouse lies inside its rectangle
 * and tells the parent OptionsMainController to pause or resume selection as the pointer enters or
 * leaves. On click, a cancel entry closes the menu, while an accept entry raises the static
 * PressedAccept event, which the option scripts subscribe to so they can apply their pending
 * values, and then clears optionsActive after 0.1 s.
 */
using UnityEngine;
using System.Collections;

public class OptionsMenuOneControl : MonoBehaviour {

	public bool pauseMenu;
	public static event PressedAcceptEventHandler PressedAccept;
	
	public delegate void PressedAcceptEventHandler();

	public bool selected;
	RectTransform rect;
	OptionsMainController omc;
	bool once;
	public int index;
	public bool accept;
	public bool cancel;

	// Use this for initialization
	void Start () {
		rect = GetComponent<RectTransform>();
		omc = GetComponentInParent<OptionsMainController>();
	}

	public bool isMouseOver()
	{
		
		Vector2 mousePos = Input.mousePosition;
		Vector3[] corners = new Vector3[4];
		rect.GetWorldCorners( corners );

		// corners[0] is the bottom-left corner and corners[2] the top-right; the lower and left
		// edges count as inside, the upper and right edges do not.
		if(mousePos.x>=corners[0].x && mousePos.x<corners[2].x && mousePos.y>=corners[0].y && mousePos.y<corners[2].y)
		{
			return true;
		}
		return false;
	}

	// Update is called once per frame
	void Update () {
		if(isMouseOver() && !once)
		{
			omc.selectable = false;
			once = true;
		}
		if(!isMouseOver() && once)
		{
			omc.selectable = true;
			omc.UnHover(index);
			once = false;
		}
		if(cancel)
		{
			if(isMouseOver() && Input.GetMouseButtonDown(0))
			{
				DiscardChangesFromButton();	
			}
		}
		else if(accept)
		{
			if(isMouseOver() && Input.GetMouseButtonDown(0))
			{
				StartCoroutine(OnPressedAccept());
			}			
		}
	}

	public void DiscardChangesFromButton()
	{
		if(pauseMenu)
			omc.gameObject.SetActive(false);
		else
			OptionsMenuActivate.optionsActive = false;
	}

	void OnDisable()
	{
	}

	public IEnumerator OnPressedAccept()
	{
		if(PressedAccept != null)
		{
			PressedAccept();
		}
		
		yield return new WaitForSeconds(.1f);
		
		OptionsMenuActivate.optionsActive = false;
	}

}
