using UnityEngine;

public class BossFightStartSequence2 : MonoBehaviour {

	public BossFightSpecialCamera cam1;

	/// <summary>
	/// Fires once: both the collider and the component are disabled after the first player hit.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			BossFightSequence2.continueFight = true;
			GetComponent<BoxCollider2D> ().enabled = false;
			// Sets the camera size value only; BossFightSpecialCamera does not apply it.
			cam1.ortographicSize = 5;
			enabled = false;
		}
	}

}
