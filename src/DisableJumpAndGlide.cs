using UnityEngine;

public class DisableJumpAndGlide : MonoBehaviour {

	private bool startedEnd;

	void LateUpdate () {
		if (startedEnd) {
			PlayerBehaviour.canJump = false;
			PlayerBehaviour.canGlide = false;
		}
	}
	/// <summary>
	/// Any Player entry turns off jumping and gliding globally, and LateUpdate keeps them off; nothing here turns them back on.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Player") {
			startedEnd = true;
			PlayerBehaviour.canJump = false;
			PlayerBehaviour.canGlide = false;
		}
	}
}
