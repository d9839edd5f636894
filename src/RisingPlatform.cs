/*
 * Raises nextPlatform when the player touches this trigger, easing its y to yOffset above this
 * object's y in FixedUpdate while keeping its x and z.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/RisingPlatform")]
public class RisingPlatform : MonoBehaviour {



	public GameObject nextPlatform;
	private bool bringUp;
	public float yOffset;
	private Vector3 smoothDampVelocity = Vector3.zero;

	// Use this for initialization
	void Start () {
	
	}

	void FixedUpdate () {
		if (bringUp) {
			// A smooth time of Time.deltaTime * 45 grows with the step, so a 0.02 s step gives a
			// 0.9 s smooth time.
			nextPlatform.transform.position = Vector3.SmoothDamp(nextPlatform.transform.position, new Vector3(nextPlatform.transform.position.x, this.transform.position.y + yOffset, nextPlatform.transform.position.z), ref smoothDampVelocity, Time.deltaTime * 45);
				}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
						bringUp = true;
						// The collider is disabled on first contact, so the raise is triggered
						// once and never reversed.
						GetComponent<Collider2D>().enabled = false;
				}
	}

	void OnTriggerStay2D(Collider2D col){
		if (col.tag == "Player") {
				bringUp = true;
						GetComponent<Collider2D>().enabled = false;

				}
	}

}
