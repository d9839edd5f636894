/*
 * Sets the platform's UpPlatform.reset while the player is inside this trigger and clears it when
 * they leave. Players on the IgnoreCollision layer are ignored.
 */
using UnityEngine;

public class ResetPlatformUp : MonoBehaviour {
	public GameObject platform;

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision")){
			platform.GetComponent<UpPlatform>().reset = true;
		}
	}
	
	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision")) {
			platform.GetComponent<UpPlatform>().reset = false;
				}
	}

}
