using UnityEngine;
using System.Collections;

public class SetAudioVolumeFromOptions : MonoBehaviour {

	public float maxVolume;
	float minVolume;
	AudioSource audio;
	int generalVolumeMultiplier;

	float currentVolume;

	// Use this for initialization
	void OnEnable () {
		audio = GetComponent<AudioSource>();
		// Uses the source's volume at enable as the full level; a later enable reads back whatever
		// was last set, but not the silence written while the option is off.
		if(audio.volume > 0 || PlayerPrefs.GetInt("AudioVolume",10) != 0)
			maxVolume = audio.volume;
		minVolume = maxVolume/10;
		StartCoroutine(CheckForAudioChange());
	}
	
	IEnumerator CheckForAudioChange () {
		while(enabled)
		{
			// Polls the stored setting every frame while enabled, so a change in the menu takes effect
			// without a restart.
			if(PlayerPrefs.GetInt("AudioVolume",10) == 0)
				audio.volume = 0;
			else
				audio.volume = maxVolume;
			yield return new WaitForSeconds(0);
		}

	}
}
