/*
 * Runs a one-time feeding choice: pressing the action button inside the trigger plays two opening
 * lines, and when they finish both switches and labels turn on. The first switch seen activated
 * plays its reply and locks both switches through onlyOnce. Feeding stores failedTests = 1 in
 * PlayerPrefs, and refusing sets finalText. Leaving the trigger stops any dialog and fades the
 * voice out over 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class WormTest : MonoBehaviour {
	private bool startSpeaking;
	private bool insideTrigger;
	private AudioSource audio;
	public SwitchActivator foodSwitch;
	public SwitchActivator dontFoodSwitch;
	private bool onlyOnce;
	private bool finalText;
	public GameObject feedHimText;
	public GameObject dontFeedHimText;
	void Start(){
		audio = GetComponent<AudioSource> ();
		// The switches stay locked and the labels hidden until the opening lines end.
		foodSwitch.canUseSwitch = false;
		dontFoodSwitch.canUseSwitch = false;
		feedHimText.SetActive (false);
		dontFeedHimText.SetActive (false);
	}

	void OnEnable(){
		Button_Action.ActionButtonPressed += AnimalAction;
	}
	void OnDisable(){
		Button_Action.ActionButtonPressed -= AnimalAction;
	}
	void AnimalAction(){
		// startSpeaking blocks restarting the opening lines while they play.
		if (insideTrigger && !startSpeaking) {
			DialogChangeLanguage.Level3_HotelGluttonyPart1 ();
			CutsceneDialog.SetSubtitles ("Friend! Hello, you good, are not?");
			CutsceneDialog.SetSubtitles ("Me hungry, switch over there, drops food. Feed me!");
			CutsceneDialog.StartTalking (true);
			startSpeaking = true;
			foreach (Transform child in transform) {
				child.GetComponent<AnimalsShowText> ().showText = false;
			}
			StartCoroutine (AudioAutoFade.FadeAudio (0.1f, "in", audio));
			audio.loop = true;
		}
	}
	void Update(){
		// Polled every frame: if both switches are active in one frame, the food branch wins
		// because it is tested first, and onlyOnce blocks the other afterwards.
		if (foodSwitch.activated && !onlyOnce) {
			DialogChangeLanguage.Level3_HotelGluttonyPart2 ();
			CutsceneDialog.SetSubtitles ("Mhmm, thank you, me much grateful!");
			CutsceneDialog.StartTalking ();
			StartCoroutine (AudioAutoFade.FadeAudio (0.1f, "in", audio));
			// Only feeding writes this key; refusing leaves it as it was.
			PlayerPrefs.SetInt ("failedTests", 1);
			feedHimText.SetActive (false);
			dontFeedHimText.SetActive (false);
			foodSwitch.canUseSwitch = false;
			dontFoodSwitch.canUseSwitch = false;

			onlyOnce = true;
			// Re-arms the doneTalking block, so when the reply ends the voice fades and the lists
			// clear while the switches stay off.
			startSpeaking = true;
		} else if (dontFoodSwitch.activated && !onlyOnce) {
			DialogChangeLanguage.Level3_HotelGluttonyPart3 ();
			CutsceneDialog.SetSubtitles ("Fine, honestly, I can actually talk normally but people give me more food when I talk like that.");
			CutsceneDialog.StartTalking ();
			StartCoroutine (AudioAutoFade.FadeAudio (0.1f, "in", audio));
			feedHimText.SetActive (false);
			dontFeedHimText.SetActive (false);
			foodSwitch.canUseSwitch = false;
			dontFoodSwitch.canUseSwitch = false;
			finalText = true;
			onlyOnce = true;
			startSpeaking = true;
		}
		// Opening lines finished: enable both switches and show their labels; after the answer's
		// reply they stay off. Either way the voice fades out.
		if (startSpeaking && CutsceneDialog.doneTalking) {
			startSpeaking = false;
			foodSwitch.canUseSwitch = !onlyOnce;
			dontFoodSwitch.canUseSwitch = !onlyOnce;
			feedHimText.SetActive (!onlyOnce);
			dontFeedHimText.SetActive (!onlyOnce);
			StartCoroutine (AudioAutoFade.FadeAudio (0.5f, "out", audio));
			DialogChangeLanguage.ClearAllLists ();
		}
	}
	void OnTriggerStay2D(Collider2D col){
		// The prompt appears only before a choice and outside dialog.
		if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && !startSpeaking && !onlyOnce) {
			foreach (Transform child in transform) {
				child.GetComponent<AnimalsShowText> ().showText = true;
			}
			insideTrigger = true;
		}
	}
	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision")) {
			foreach (Transform child in transform) {
				child.GetComponent<AnimalsShowText> ().showText = false;
			}
			// Dialog is stopped only when lines remain.
			if(CutsceneDialog.sentences.Count != 0){
				CutsceneDialog.StopTalking ();
				DialogChangeLanguage.ClearAllLists ();
			}
			StartCoroutine (AudioAutoFade.FadeAudio (0.5f, "out", audio));
			insideTrigger = false;
		}
	}
}
