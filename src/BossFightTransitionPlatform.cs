/*
 * Once the switch has been activated, each time the player leaves this platform's collider it
 * shrinks to zero over half a second, then disables portalCanFall and destroys itself.
 */
using UnityEngine;

public class BossFightTransitionPlatform : MonoBehaviour {

	public SwitchActivator swa;
	bool canGo;
	public EdgeCollider2D portalCanFall;

	void Update()
	{
		if (swa.activated) {
			canGo = true;
		}
	}

	void OnCollisionExit2D(Collision2D col)
	{
		//if player is off thid collider, destroy it.
		if (canGo && col.gameObject.tag == "Player") {
            iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.zero, "time", 0.5f, "oncomplete", "DestroyMe","oncompletetarget", gameObject));
		}
	}

	public void DestroyMe()
	{
		portalCanFall.enabled = false;
		Destroy (gameObject);
	}





}
