/*
 * Stretches this mushroom 0.05 taller while the player is in its trigger, and eases it back to its
 * starting scale once they leave.
 */
using UnityEngine;

public class ShroomWiggle : MonoBehaviour {

	private int wiggle;
	private Vector3 startScale;
	// Use this for initialization
	void Start () {
		startScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		// wiggle is 1 between enter and exit and 0 otherwise, and both directions ease at a rate
		// of 3 per second.
		if (wiggle == 1) {
						transform.localScale = Vector3.Lerp (transform.localScale, startScale + new Vector3(0f, 0.05f, 0f), Time.deltaTime * 3f);
			
				} else {
				transform.localScale = Vector3.Lerp (transform.localScale, startScale, Time.deltaTime * 3f);
			
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
						wiggle = 1;
				}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.tag == "Player") {
						wiggle = 0;
				}
	}
}
