/*
 * Switches which black overlays cover the scene when the player leaves this trigger. Entering a
 * room makes the from-room blacks opaque and clears the into-room blacks, and leaving does the
 * opposite. It can also enable the elevator's next floor, cross-fade hotel music into pride music,
 * and fade out the talking sounds on leaving. With instant set in the ACT III hotel, the entering
 * state is applied at Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoomFade : MonoBehaviour {

	public bool enterRoom;

	public GameObject[] roomIntoBlacks;

	public GameObject[] roomFromBlacks;

	public bool elevator;

	public bool playPrideMusic;

	public AudioSource prideMusic;
	public AudioSource hotelMusic;
	public AudioSource ogryTalking;
	public AudioSource angerTalking;
	public AudioSource glutonnyTalking;
	public AudioSource envyTalking;

	public bool instant;

	void Start()
	{
		if(instant)
		{
			if(SceneManager.GetActiveScene().name == "ACT III - Hotel")
			{
				FadeIn (roomFromBlacks);
				FadeOut (roomIntoBlacks);
			}
		}
	}

	/// <summary>
	/// Exit rather than enter triggers the change, so the direction is set by the enterRoom flag,
	/// not by which side the player leaves from.
	/// </summary>
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			if(enterRoom)
			{
				FadeIn(roomFromBlacks);
				FadeOut (roomIntoBlacks);
				if(elevator)
				{
					HotelElevator.nextFlorEnabled = true;
				}
				

			}

			else
			{
				FadeIn (roomIntoBlacks);
				FadeOut (roomFromBlacks);
				if(elevator)
				{
					HotelElevator.nextFlorEnabled = true;
				} 

			}

			if(playPrideMusic)
			{
				// Skips the cross-fade once pride music is playing, so later exits don't restart
				// it.
				if(prideMusic.isPlaying == false)
				{
					StartCoroutine(AudioAutoFade.FadeAudio (1f, "out", hotelMusic)); 
					StartCoroutine(AudioAutoFade.FadeAudio (3f, "in", prideMusic));
				}
			}

			if(!enterRoom)
			{
				if(ogryTalking != null)
				{
					StartCoroutine(AudioAutoFade.FadeAudio (1f, "out", ogryTalking));
				}

				if(angerTalking != null)
				{
					StartCoroutine(AudioAutoFade.FadeAudio (1f, "out", angerTalking));
				}

				if(glutonnyTalking != null)
				{
					StartCoroutine(AudioAutoFade.FadeAudio (1f, "out", glutonnyTalking));
				}

				if(envyTalking != null)
				{
					StartCoroutine(AudioAutoFade.FadeAudio (1f, "out", envyTalking));
				}

			}
		}
	}

	/// <summary>
	/// Fades to alpha 1 over one second, making the overlays opaque; FadeOut goes to alpha 0.
	/// </summary>
	void FadeIn(GameObject[] array)
	{
		foreach (GameObject black in array) 
		{
			iTween.FadeTo(black, 1f, 1f);
		}
	}

	void FadeOut(GameObject[] array)
	{
		foreach (GameObject black in array) 
		{
			iTween.FadeTo(black, 0f, 1f);
		}
	}
}
