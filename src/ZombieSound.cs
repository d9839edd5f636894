/*
 * Plays this object's sound when the player enters its trigger, unless the sound is already
 * playing, so overlapping entries don't restart it.
 */
using UnityEngine;

public class ZombieSound : MonoBehaviour {

	AudioSource audio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Player" && audio.isPlaying == false) {
						audio.Play ();
				}
	}
}
