/*
 * An on/off sound option. On enable it reads AudioVolume (10 when unset) and shows "Yes" only for
 * 10. Mute flips the value between 0 and 10 and writes it straight back to PlayerPrefs.
 */
using UnityEngine;

public class Options_audio : MonoBehaviour {

	public OptionsMenuOneControl omoc;

	UnityEngine.UI.Text text;
	bool mute;

	int currentAudioVolume;

	bool gamepadUp;
	bool gamepadDown;
	bool gamepadRight;
	bool gamepadLeft;
	bool canPadRegister = true;

	// Use this for initialization
	void OnEnable () {
		text = GetComponent<UnityEngine.UI.Text>();
		currentAudioVolume = PlayerPrefs.GetInt("AudioVolume",10);
		// Any value other than 10, such as 5, counts as muted, so the first Mute stores 10.
		mute = currentAudioVolume != 10;
		if(currentAudioVolume == 10)
			text.text = "Yes";
		else
			text.text = "No";
	}
	
	public void Mute()
	{
		mute = !mute;
		if(mute)
		{
			currentAudioVolume = 0;
		}
		else
		{
			currentAudioVolume = 10;
		}
		if(currentAudioVolume == 10)
			text.text = "Yes";
		else
			text.text = "No";
		PlayerPrefs.SetInt("AudioVolume",currentAudioVolume);
	}
}
