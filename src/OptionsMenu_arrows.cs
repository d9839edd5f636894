/*
 * A left or right arrow beside an option. Hovering enlarges and tints it, and a click while
 * hovered calls the previous or next method of each option its flags name; those option scripts
 * are found on a parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OptionsMenu_arrows : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public Color color;
	public bool left;
	bool isOver;
	public bool resolution;
	public bool fullscreen;
	public bool display;
	public bool audio;
	public bool language;

	public void OnPointerEnter(PointerEventData eventData)
	{
		isOver = true;
		transform.localScale = new Vector3(1.25f,1.25f,1.25f);
		GetComponent<UnityEngine.UI.Image>().color = color;
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		isOver = false;
		transform.localScale = new Vector3(1,1,1);
		GetComponent<UnityEngine.UI.Image>().color = Color.white;
	}

	void Update()
	{
		if(isOver && Input.GetMouseButtonDown(0))
		{
			// Both arrows call Mute, which flips the setting between on and off.
			if(audio)
			{
				if(left)
				{
					GetComponentInParent<Options_audio>().Mute();
				}
				else
				{
					GetComponentInParent<Options_audio>().Mute();
				}
			}

			// The flags are checked independently, so an arrow with several flags set steps every
			// one of those options.
			if(resolution)
			{
				if(left)
				{
					GetComponentInParent<Options_resolution>().PreviousResolution();
				}
				else
				{
					GetComponentInParent<Options_resolution>().NextResolution();
				}
			}

			// Both arrows flip fullscreen, as it has only two states.
			if(fullscreen)
			{
				GetComponentInParent<Options_Fullscreen>().Toggle();
			}

			if(display)
			{
				if(left)
				{
					GetComponentInParent<Options_display>().PreviousDisplay();
				}
				else
				{
					GetComponentInParent<Options_display>().NextDisplay();
				}
			}

			if(language)
			{
				if(left)
				{
					GetComponentInParent<Options_language>().PreviousLanguage();
				}
				else
				{
					GetComponentInParent<Options_language>().NextLanguage();
				}
			}
		}
	}
}
