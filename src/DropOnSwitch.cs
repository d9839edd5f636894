using UnityEngine;

public class DropOnSwitch : MonoBehaviour {
	public SwitchActivator lever;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Hides this object for good once the lever is activated.
		if (lever.activated) gameObject.SetActive (false);
	}
}
