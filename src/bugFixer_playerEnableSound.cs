/*
 * Re-enables the AudioSource on a Player-tagged object entering the trigger.
 */
using UnityEngine;

public class bugFixer_playerEnableSound : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			col.gameObject.GetComponent<AudioSource> ().enabled = true;
		}
	}
}
