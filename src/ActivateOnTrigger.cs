/*
 * When a Player or Balloon collider enters, switches on each assigned tweener, spike and rotator
 * component and fades the audio in over one second. Nothing is switched back off here.
 */
using UnityEngine;

public class ActivateOnTrigger : MonoBehaviour {

	[Header("Ako nesto treba da se aktivira, samo dodaj ispod")]
	public PlatformTweener pt;
	public PlatformTweener[] ptArray;
	public BadassKillerSpikes bks;
	public ConstantlyRotate[] cr;
	public AudioSource audio;

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player" || col.tag == "Balloon") {
			if (pt != null)
				pt.enabled = true;

			if (ptArray != null) {
				foreach (PlatformTweener platTweened in ptArray)
					platTweened.enabled = true;
			}

			if (bks != null)
				bks.enabled = true;

			if (cr != null) {
				foreach (ConstantlyRotate crot in cr)
					crot.enabled = true;
			}

			if (audio != null)
				StartCoroutine (AudioAutoFade.FadeAudio (1f, "in", audio));

			// Only the object named ActivateOnTriggerEnableControls hands balloon control over,
			// and only to a Balloon-tagged collider.
			if (col.tag == "Balloon" && gameObject.name == "ActivateOnTriggerEnableControls")
				col.gameObject.GetComponent<AirBalloonControls> ().AllowControls ();
		}
	}
}
