/*
 * Mirrors the SwitchActivator on this object every frame: when activated it shows whitePortal and
 * hides blackPortal, otherwise the reverse.
 */
using UnityEngine;

public class pzl2_blackAndWhitePortal : MonoBehaviour {

    public GameObject blackPortal;
    public GameObject whitePortal;

    SwitchActivator swa;

	void Start () {
        swa = GetComponent<SwitchActivator>();
	}
	
	void Update () {
		if(swa.activated)
        {
            blackPortal.SetActive(false);
            whitePortal.SetActive(true);
        }
        else
        {
            blackPortal.SetActive(true);
            whitePortal.SetActive(false);
        }
	}
}
