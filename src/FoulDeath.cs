/*
 * When the player enters, the screen fades to opaque, the camera stops following and ShowFriend
 * starts. Five seconds later the pride song fades out, the camera jumps to a fixed framing and the
 * screen clears over 2 seconds. After 6 more seconds the credits scroll, and 1 second after that
 * the end song fades in.
 */
using UnityEngine;
using System.Collections;

public class FoulDeath : MonoBehaviour {

	public GameObject levelFade;
	public GameObject credits;
	public AudioSource prideSong;
	public AudioSource endSong;

	void Start () {
	
	}
	void FixedUpdate(){
	
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Player") {
			iTween.FadeTo (levelFade, 1f, 0.3f);

			CameraFollowPlayer.followPlayerStatic = false;

			StartCoroutine (ShowFriend ());
		}
	}
	IEnumerator ShowFriend(){
		yield return new WaitForSeconds (5f);
		StartCoroutine (AudioAutoFade.FadeAudio(0.1f, "out", prideSong));

		Camera.main.orthographicSize = 4.12f;
		Camera.main.transform.position = new Vector3 (416.44f, -109.26f, -10f);

		iTween.FadeTo (levelFade, 0f, 2f);
		yield return new WaitForSeconds (6f);
		credits.GetComponent<RollCredits> ().scroll = true;
		yield return new WaitForSeconds (1f);
		StartCoroutine (AudioAutoFade.FadeAudio(0.1f, "in", endSong));
	}

}
