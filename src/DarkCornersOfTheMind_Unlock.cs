/*
 * Start and Update are both empty, so this component does nothing.
 */
using UnityEngine;

public class DarkCornersOfTheMind_Unlock : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	}
}
