/*
 * When the player enters this trigger, two hidden texts are shown. Three seconds later the
 * checkpoints are cleared, checkpointTo's position is saved as the checkpoint, and scene 4 loads
 * with a fade.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DemoTransporterToEnd : MonoBehaviour {

	public Text demo1,demo2;
	public GameObject checkpointTo;

	void Start () {
	
		demo1.enabled = false;
		demo2.enabled = false;
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			demo1.enabled = true;
			demo2.enabled = true;
			StartCoroutine(FadeToEnd());

		}
	}

	IEnumerator FadeToEnd() {
		yield return new WaitForSeconds (3f);
		// Clearing runs before the new position is written, and the scene load comes last.
		CheckpointsGeneral.ClearCheckPoints();
		Checkpoint.SetPositionInPrefs(checkpointTo.transform.position.x,checkpointTo.transform.position.y,checkpointTo.transform.position.z);
		AutoFade.LoadLevel(4, 1f, 1f, Color.black);
	}
}
