/*
 * Drives the button that opens the options menu. Pointer enter and exit, or direct calls to
 * IsSelected and IsNotSelected, animate the button and hide or show the main menu controls. Update
 * turns the static optionsActive flag into the options menu's visibility, so other scripts can
 * close the menu just by clearing the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class OptionsMenuActivate : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public bool pauseMenu;
	ConstantlyRotate cr;

	public Color overColor;
	public bool isOver;

	public static bool optionsActive;
	public GameObject optionsMenu;
	public GameObject mainMenuControls;
	public GameObject mainMenu;

	// Use this for initialization
	void Start () {
		cr = GetComponent<ConstantlyRotate>();
	}	

	public void OnPointerEnter (PointerEventData eventData)
	{
		IsSelected();
	}
	
	public void OnPointerExit (PointerEventData eventData)
	{
		IsNotSelected();
	}

	public void IsSelected()
	{
		cr.left = false;
		cr.speed = 50f;
		iTween.ScaleTo(gameObject,new Vector3(1.2f,1.2f,1.2f),.3f);
		iTween.ColorTo(gameObject,overColor,.3f);
		mainMenuControls.GetComponent<MainMenuControls>().DeselectAll();
		// In the pause menu the controls object stays active and only its MainMenuControls script
		// is switched off; elsewhere the whole object is hidden.
		if(pauseMenu)
			mainMenuControls.GetComponent<MainMenuControls>().enabled = false;
		else
			mainMenuControls.SetActive(false);


		isOver = true;
	}

	public void IsNotSelected()
	{
		cr.left = true;
		cr.speed = 10f;
		iTween.ScaleTo(gameObject,new Vector3(1f,1f,1f),.3f);
		iTween.ColorTo(gameObject,Color.white,.3f);
		mainMenuControls.SetActive(true);
		isOver = false;
	}

	// Update is called once per frame
	void Update () {
	
		if(isOver)
		{
			// A press opens options when closed; a second click while open closes them.
			if((Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return)||  Input.GetKeyDown(KeyCode.E)
			 || Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Joystick1Button4)) && !optionsActive)
			{
				optionsActive = true;
			}
			else if(Input.GetMouseButtonDown(0) && optionsActive)
			{
				optionsActive = false;
			}
		}

		// This runs every frame, not only when the flag changes, so the menu follows optionsActive
		// whoever sets it. After Escape clears the flag, the menu hides on the next frame.
		if(optionsActive)
		{
			optionsMenu.SetActive(true);
			if(pauseMenu)
				mainMenuControls.GetComponent<MainMenuControls>().enabled = false;

			if(Input.GetKeyDown(KeyCode.Escape))
			{
				optionsActive = false;
			}
		}
		else
		{
			optionsMenu.SetActive(false);
			if(pauseMenu)
				mainMenuControls.GetComponent<MainMenuControls>().enabled = true;
		}	
	}
}
