using UnityEngine;

public class pzl1_activateDeathTouch : MonoBehaviour {
    public GameObject deathTouch;
	UpPlatform up;
	// Use this for initialization
	void Start () {
		up = GetComponent<UpPlatform>();
	}
	
	// Update is called once per frame
	void Update () {
		// The death zone is live only while the platform reports it is at the top.
		if (up.reachedTop)
		{
			deathTouch.SetActive(true);
		}
		else {
			deathTouch.SetActive(false);
		}
	}
}
