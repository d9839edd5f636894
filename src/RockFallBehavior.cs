/*
 * Disables the target's HingeJoint2D when the player enters this trigger, freeing the target from
 * its hinge.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/RockFallBehavior")]
public class RockFallBehavior : MonoBehaviour {

	private bool deadly;
	public GameObject targetObject;
	private HingeJoint2D hj;
	private Rigidbody2D rb;
	// Use this for initialization
	void Start () {
		deadly = true;
		hj = targetObject.GetComponent<HingeJoint2D>();
	}
	

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {
						hj.enabled = false;
				}
	}
}
