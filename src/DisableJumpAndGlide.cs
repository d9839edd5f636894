using UnityEngine;

public class DisableJumpAndGlide : MonoBehaviour {

	private bool startedEnd;

	void Update () {
		
	}
	/// <summary>
	/// Any Player entry turns off jumping and gliding globally; nothing here turns them back on.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Player") {
			startedEnd = true;
			PlayerBehaviour.canJump = false;
			PlayerBehaviour.canGlide = false;
		}
	}
}
