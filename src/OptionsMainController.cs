/*
 * Holds an options menu's entries. At start it gathers each entry's OptionsMenuOneControl,
 * deselects it and makes its image fully transparent. Enabling this hides menuElements and
 * disabling it shows it again, so the two swap visibility. Each entry clears selectable while the
 * mouse is over it and sets it again when the mouse leaves.
 */
using UnityEngine;

public class OptionsMainController : MonoBehaviour {

	public bool pauseMenu;
	public GameObject menuElements;
	public GameObject[] elements;
	OptionsMenuOneControl[] controls;
	public bool selectable;
	int currentHovered;
	bool firstTime;

	bool gamepadUp;
	bool gamepadDown;
	bool gamepadLeft;
	bool gamepadRight;
	bool canPadRegister = true;

	// Use this for initialization
	void Start () {
		controls = new OptionsMenuOneControl[elements.Length];
		for(int i=0;i<elements.Length;i++)
		{
			controls[i] = elements[i].GetComponent<OptionsMenuOneControl>();
			controls[i].selected = false;
			elements[i].GetComponent<UnityEngine.UI.Image>().color = new Color32(255,255,255,0);
		}
		selectable = true;
	}

	void OnEnable()
	{
		firstTime = false;
		selectable = true;
		menuElements.SetActive(false);
	}

	void OnDisable()
	{
		menuElements.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
		if(!selectable)
			return;
	}

	public void Hover(int controlIndex)
	{
	}

	public void UnHover(int controlIndex)
	{
	}

	public void DeselectAll()
	{
	}
}
