/*
 * Each frame, turns the edge collider off while the pressure pad is pushed and back on otherwise.
 */
using UnityEngine;

public class ACTIISecretRoomDoorway : MonoBehaviour {
	public PushGroundButton pressurePad;
	void Start(){
	}
	void Update(){
		if (pressurePad.pushed) {
			GetComponent<EdgeCollider2D> ().enabled = false;
		} else {
			GetComponent<EdgeCollider2D> ().enabled = true;
		}
	}
}
