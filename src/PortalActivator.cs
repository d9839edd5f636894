/*
 * Shows or hides a portal based on one linked control. Start picks the first assigned of
 * switchHandle, button or rucniPortal, and Update copies that control's state (activated, pushed
 * or pickedUp) into portalEnabled. Activate then switches the sprite, collider and particle on or
 * off to match.
 */
using UnityEngine;

public class PortalActivator : MonoBehaviour {

    [Header("Odgovarajuci switch ili button")]
    public GameObject switchHandle;
    public GameObject button;
    public GameObject rucniPortal;
    /// <summary>
    /// If none of the three controls is assigned, nothing writes this flag, so the value set in the
    /// Inspector keeps the portal on or off.
    /// </summary>
    public bool portalEnabled;

    bool usingSwitch;
    bool usingButton;
    bool usingHandheldPortal;

    SwitchActivator swa;
    PushGroundButton pgb;
    PortalHandheld phPortal;

    SpriteRenderer sr;
    Collider2D col;

    public GameObject particle;

	void Start () {
        sr = GetComponent<SpriteRenderer>();
        col = GetComponent<Collider2D>();
		// Order matters: if more than one control is set, the switch wins, then the button.
		if(switchHandle != null)
        {
            swa = switchHandle.GetComponent<SwitchActivator>();
            usingSwitch = true;
            usingButton = false;
            usingHandheldPortal = false;
        }
        else if(button != null)
        {
            pgb = button.GetComponent<PushGroundButton>();
            usingSwitch = false;
            usingButton = true;
            usingHandheldPortal = false;
        }
        else if(rucniPortal != null)
        {
            phPortal = rucniPortal.GetComponent<PortalHandheld>();
            usingSwitch = false;
            usingButton = false;
            usingHandheldPortal = true;
        }
	}
	

	void Update ()
    {
		// Activate runs before the control is read, so a change shows one frame later.
		if(!portalEnabled)
        {
            Activate(false);
        }
        else
        {
            Activate(true);
        }

        if(usingSwitch)
        { 
            if(swa.activated)
            {
                 portalEnabled = true;
            }
            else if(!swa.activated)
            {
                portalEnabled = false;
            }
        }

        if(usingButton)
        {
            if(pgb.pushed)
            {
                portalEnabled = true;
            }
            else if(!pgb.pushed)
            {
                portalEnabled = false;
            }
        }

        if(usingHandheldPortal)
        {
            if(phPortal.pickedUp)
            {
                portalEnabled = true;
            }
            else if(!phPortal.pickedUp)
            {
                portalEnabled = false;
            }
        }
	}

    /// <summary>
    /// Applied every frame, so it also re-enables these components if anything else switched them
    /// off.
    /// </summary>
    void Activate(bool value)
    {
        if(value)
        {
            sr.enabled = true;
            col.enabled = true;
            particle.SetActive(true);
        }
        else if(!value)
        {
            sr.enabled = false;
            col.enabled = false;
            particle.SetActive(false);
        }
    }
}
