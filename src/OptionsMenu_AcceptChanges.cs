/*
 * A yes/no confirmation prompt. While it is up, the parent OptionsMainController and the listed
 * entries are disabled, horizontal input moves the highlight between the yes and no images, and
 * the confirm keys call Clicked. Accepting re-enables them and hides the prompt; discarding does
 * the same and also closes the options menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OptionsMenu_AcceptChanges : MonoBehaviour {

	public UnityEngine.UI.Image yes;
	public UnityEngine.UI.Image no;
	OptionsMainController omc;
	public OptionsMenuOneControl[] omoc;

	// Use this for initialization
	void Start () {
		yes.enabled = true;
		no.enabled = false;
		omc = GetComponentInParent<OptionsMainController>();
		omc.enabled = false;
		for(int i=0;i<omoc.Length;i++)
		{
			omoc[i].enabled =false;
		}
	}

	void Update()
	{
		if(Input.GetAxis("Horizontal")>0)
		{
			yes.enabled = false;
			no.enabled = true;
		}
		if(Input.GetAxis("Horizontal")<0)
		{
			yes.enabled = true;
			no.enabled = false;
		}
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Joystick1Button4))
		{
			Clicked();
		}
	}

	public void Clicked()
	{
		// Which image is enabled is the only record of the choice, and yes starts enabled.
		if(yes.enabled)
		{
			AcceptChanges();
		}
		else
		{
			DiscardChanges();
		}
	}

	void AcceptChanges()
	{
		omc.enabled =true;
		for(int i=0;i<omoc.Length;i++)
		{
			omoc[i].enabled =true;
		}
		gameObject.SetActive(false);
	}

	void DiscardChanges()
	{
		omc.enabled =true;
		gameObject.SetActive(false);
		OptionsMenuActivate.optionsActive = false;
		for(int i=0;i<omoc.Length;i++)
		{
			omoc[i].enabled =true;
		}
	}
}
