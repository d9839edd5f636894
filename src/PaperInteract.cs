/*
 * Shows a readable note when the player is in range and presses the action button. The note can be
 * closed with the same button or with Escape. Opening freezes the player, turns on localisation
 * for the note and animates the note panels in while darkening the screen. Closing reverses this:
 * the panels slide away and shrink, and then DisablePaperGUI restores them for the next use. The
 * canUse flag blocks input while a tween runs. It is set again by an iTween oncomplete callback
 * that calls EnableUse.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaperInteract : MonoBehaviour 
{
	public GameObject interactIcon;
	public GameObject paperGUI;
	public GameObject paperGUIText;
	public Image LevelFade;
	public GameObject ply;

	/// <summary>
	/// The original positions and scales are recorded once at Start. DisablePaperGUI uses them to
	/// undo the close tweens, which move and scale the panels.
	/// </summary>
	private Vector3 interactIconOrigScale;
	private bool inRange;
	private bool canUse = true;
	private bool isReading;
	private Vector3 paperGUIOrigPos;
	private Vector3 paperGUITextOrigPos;
	private Vector3 paperGUIOrigScale;
	private Vector3 paperGUITextOrigScale;
	
	// Use this for initialization
	void Start ()
	{
		// The interact icon starts at zero scale, and the trigger callbacks tween it between zero
		// and its original scale.
		interactIconOrigScale = interactIcon.transform.localScale;
		interactIcon.transform.localScale = new Vector3(0, 0, 0);
		paperGUIOrigPos = paperGUI.transform.position;
		paperGUITextOrigPos = paperGUIText.transform.position;
		paperGUIOrigScale = paperGUI.transform.localScale;
		paperGUITextOrigScale = paperGUIText.transform.localScale;
		GetComponent<LocalisationForNotes>().enabled = false;
	}
	
	void OnEnable() 
	{
		Button_Action.ActionButtonPressed += PaperAction;
	}

	void OnDisable() 
	{ 
		Button_Action.ActionButtonPressed -= PaperAction;
	}

	/// <summary>
	/// The first branch opens the note only when the player is in range. The second closes it from
	/// anywhere, since inRange isn't checked. Both branches clear canUse, so a second press during
	/// the animation is ignored.
	/// </summary>
	void PaperAction() 
	{
		if (inRange == true && isReading == false && canUse == true) 
		{
			GetComponent<LocalisationForNotes>().enabled = true;
			paperGUI.SetActive(true);
			paperGUIText.SetActive(true);

			PlayerBehaviour.canPlyMove = false;
			ply.GetComponent<Rigidbody2D>().isKinematic = true;

			isReading = true;
			canUse = false;
			OpenAnimations();
		}
		else if (isReading == true && canUse == true)
		{
			GetComponent<LocalisationForNotes>().enabled = false;

			PlayerBehaviour.canPlyMove = true;
			ply.GetComponent<Rigidbody2D>().isKinematic = false;

			isReading = false;
			canUse = false;
			CloseAnimations();
		}
	}

	void Update()
	{
		// Escape closes the note the same way as the action button's close branch.
		if (isReading == true && Input.GetKeyDown(KeyCode.Escape) && canUse == true) 
		{
			GetComponent<LocalisationForNotes>().enabled = false;

			PlayerBehaviour.canPlyMove = true;
			ply.GetComponent<Rigidbody2D>().isKinematic = false;

			isReading = false;
			canUse = false;
			CloseAnimations();
		}
	}

	/// <summary>
	/// The E and Close children are made fully opaque, because the previous close faded them out.
	/// </summary>
	void OpenAnimations()
	{
		foreach (Transform child in paperGUI.transform)
		{
			if (child.name == "E")
			{
				child.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			}

			if (child.name == "Close")
			{
				child.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
			}
		}

		// The From tweens start tilted by 115 degrees, 3 units higher and fully transparent, then
		// ease back to the panels' current state over 1.3 s.
		iTween.RotateFrom(paperGUI, iTween.Hash("rotation",new Vector3(0, 0, 115), "time", 1.3f, "easetype", iTween.EaseType.easeOutCirc));
		iTween.RotateFrom(paperGUIText, iTween.Hash("rotation",new Vector3(0, 0, 115), "time", 1.3f, "easetype", iTween.EaseType.easeOutCirc));
		iTween.MoveFrom(paperGUI, iTween.Hash("position", paperGUIOrigPos + new Vector3(0, 3, 0), "time", 1.3f, "easetype", iTween.EaseType.easeOutCirc));
		iTween.MoveFrom(paperGUIText, iTween.Hash("position", paperGUITextOrigPos + new Vector3(0, 3, 0), "time", 1.3f, "easetype", iTween.EaseType.easeOutCirc));
		
		iTween.FadeFrom(paperGUI, iTween.Hash("alpha", 0, "time", 1.3f, "easetype", iTween.EaseType.easeOutCirc));
		iTween.FadeFrom(paperGUIText, iTween.Hash("alpha", 0, "time", 1.3f, "easetype", iTween.EaseType.easeOutCirc));

		// EnableUse runs when the 1 s screen darkening to 0.65 alpha finishes.
		iTween.FadeTo(LevelFade.gameObject, iTween.Hash("alpha", 0.65f, "time", 1f, "oncomplete", "EnableUse", "oncompletetarget", this.gameObject));
	}

	void CloseAnimations()
	{
		foreach (Transform child in paperGUI.transform)
		{
			if (child.name == "E")
			{
				iTween.ColorTo(child.gameObject, iTween.Hash("a",0, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
			}

			if (child.name == "Close")
			{
				iTween.ColorTo(child.gameObject, iTween.Hash("a",0, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
			}

		}

		// The panels move down by 555 units, fade out, and shrink by 0.5 times their scale over 1
		// s. EnableUse runs when the text's scale tween finishes.
		iTween.MoveBy(paperGUI, iTween.Hash("y", -555, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
		iTween.MoveBy(paperGUIText, iTween.Hash("y", -555, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));

		iTween.FadeTo(paperGUI, iTween.Hash("alpha", 0, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
		iTween.FadeTo(paperGUIText, iTween.Hash("alpha", 0, "time", 1f, "easetype", iTween.EaseType.easeOutCirc));

		iTween.ScaleBy(paperGUI, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 1f, "easetype", iTween.EaseType.easeOutCirc));
		iTween.ScaleBy(paperGUIText, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0.5f), "time", 1f, "easetype", iTween.EaseType.easeOutCirc, "oncomplete", "EnableUse", "oncompletetarget", this.gameObject));

		// When the screen fade finishes, the panels are reset and hidden.
		iTween.FadeTo(LevelFade.gameObject, iTween.Hash("alpha", 0f, "time", 1f, "oncomplete", "DisablePaperGUI", "oncompletetarget", this.gameObject));
	}

	/// <summary>
	/// Positions, scales and colours are put back first, so the next OpenAnimations starts from the
	/// original layout. Only then are the panels deactivated.
	/// </summary>
	void DisablePaperGUI()
	{
		paperGUI.transform.position = paperGUIOrigPos;
		paperGUIText.transform.position = paperGUITextOrigPos;
		
		paperGUI.transform.localScale = paperGUIOrigScale;
		paperGUIText.transform.localScale = paperGUITextOrigScale;

		paperGUI.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
		paperGUIText.GetComponent<Text>().color = new Color32(255, 255, 255, 255);

		paperGUI.SetActive(false);
		paperGUIText.SetActive(false);
	}

	void EnableUse()
	{
		canUse = true;
	}

    /// <summary>
    /// Only objects tagged "Player" change inRange. The icon grows back to its original size over
    /// one second.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col) 
	{
		if (col.gameObject.tag == "Player")
		{
			iTween.ScaleTo(interactIcon, interactIconOrigScale, 1.0f); 
			inRange = true;
		}
	}

	void OnTriggerExit2D(Collider2D col) 
	{
		if (col.gameObject.tag == "Player")
		{
			iTween.ScaleTo(interactIcon, new Vector3(0, 0, 0), 1.0f);
			inRange = false;
		}
	}
}
