using UnityEngine;

public class ButtonDoorOnSwitch : MonoBehaviour {

	public SwitchActivator swa;

	private ButtonDoor bd;

	// Use this for initialization
	void Start () {
		bd = GetComponent<ButtonDoor> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Overwrites toEnd every frame, so the switch decides the door's target.
		if (swa.activated)
			bd.toEnd = true;
		else
			bd.toEnd = false;
	}
}
