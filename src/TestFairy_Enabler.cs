using UnityEngine;
using TestFairyUnity;

public class TestFairy_Enabler : MonoBehaviour {
	// Use this for initialization
	void Start () {
		TestFairy.begin ("YOUR_TESTFAIRY_APP_TOKEN");
	}
}
