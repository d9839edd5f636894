/*
 * On the player's first entry into its trigger, this shows the hope light and queues the dialogue
 * lines as subtitles. It also picks one language-specific line set and starts talking after 1.5 s,
 * optionally freezing the player. Update waits for CutsceneDialog.doneTalking to hide the light
 * and free the player. Leaving the trigger stops any lines still queued and fades out the assigned
 * audio.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NormalHopelightDialogue : MonoBehaviour {

	public string[] dialogueText;
	bool startedTalking,triggered;
	public bool stopPlayer;
	public bool hopeLightLeft;
	public AudioSource audio;
	public bool largeRobot,firstLineBeforeBoss,pokingWoundsSecretRoom,secondLineBeforeBoss,lastLinesWithEnvy;

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player" && !triggered) {
			SetCutscene();
			SetDialogue();
			// If several of these flags are true, only the first in this else-if order is used.
			if (largeRobot) {
				DialogChangeLanguage.Level2_HopeLightBigRobotTalk();
			} else if (firstLineBeforeBoss) {
				DialogChangeLanguage.Level2_HopeLightTalk1BeforeBoss();
			} else if (pokingWoundsSecretRoom) {
				DialogChangeLanguage.Level2_HopeLightSecretRoom1Talk();
			} else if (secondLineBeforeBoss) {
				DialogChangeLanguage.Level2_HopeLightTalk3BeforeBoss();
			} else if (lastLinesWithEnvy) {
				DialogChangeLanguage.Level3_HotelEnvyLastTalk();
			}
			StartCoroutine(StartTalking());
			// triggered is never reset, so the dialogue runs only once per instance.
			triggered = true;

			if (stopPlayer) {
				PlayerBehaviour.notMovingButAnimating = true;
				PlayerBehaviour.canPlyMove = false;
				// Horizontal velocity is zeroed but vertical is kept, so a player in the air still
				// falls.
				col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,col.gameObject.GetComponent<Rigidbody2D>().velocity.y);
			}
		}
	}

	void Update () {
		DialogueControls();
	}

	void SetDialogue() {
		foreach (string s in dialogueText) {
			CutsceneDialog.SetSubtitles(s);
		}
	}

	void SetCutscene() {
		HopeLightAppear.left = hopeLightLeft;
		HopeLightAppear.hopeLightShowUp = true;
	}

	void DialogueControls() {
		// Until the 1.5 s delay sets startedTalking, doneTalking is not checked at all.
		if (startedTalking && CutsceneDialog.doneTalking) {
			HopeLightAppear.hopeLightShowUp = false;
			startedTalking = false;

			if (stopPlayer) {
				PlayerBehaviour.canPlyMove = true;
				PlayerBehaviour.notMovingButAnimating = false;
			}


		}
	}

	IEnumerator StartTalking () {
		yield return new WaitForSeconds(1.5f);
		startedTalking = true;
		CutsceneDialog.StartTalking();
	}

	void OnTriggerExit2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
			// The stop and the clearing of the lists run only while sentences remain. The player's
			// movement is restored only through DialogueControls, not here.
			if (CutsceneDialog.sentences.Count != 0) {
				CutsceneDialog.StopTalking();
				DialogChangeLanguage.ClearAllLists();
			}
			if (audio != null) {
				StartCoroutine(AudioAutoFade.FadeAudio(1f,"out",audio));
			}
		}
	}

}
