/*
 * When the player enters the trigger, starts AudioAutoFade coroutines that fade out the current
 * song if it is playing and fade in the next song if it isn't, each over its own time.
 */
using UnityEngine;

public class SongChanger : MonoBehaviour 
{
	public AudioSource songToStop;
	public AudioSource nextSong;
	public float fadeOutTime;
	public float fadeInTime;

	void OnTriggerEnter2D(Collider2D col) 
	{
		if (col.gameObject.tag == "Player") 
		{
			if (songToStop != null && songToStop.isPlaying == true) 
			{
				StartCoroutine(AudioAutoFade.FadeAudio(fadeOutTime, "out", songToStop));
			}

			if (nextSong != null && nextSong.isPlaying == false) 
			{
				StartCoroutine(AudioAutoFade.FadeAudio(fadeInTime, "in", nextSong));
			}

		}
	}

}
