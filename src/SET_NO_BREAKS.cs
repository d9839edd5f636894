using UnityEngine;

public class SET_NO_BREAKS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Resets FirstSession to 0 every time this scene starts.
		PlayerPrefs.SetInt("FirstSession",0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
