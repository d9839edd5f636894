/*
 * Marks the player dead when the player leaves this trigger while the parent camera is not
 * following.
 */
using UnityEngine;

public class CameraDestroyPlayer : MonoBehaviour {

	void OnTriggerExit2D(Collider2D col) {
		if (col.gameObject.tag == "Player" && !transform.parent.GetComponent<CameraFollowPlayer>().followPlayer) {
			PlayerBehaviour.dead = true;
		}
	}
}
