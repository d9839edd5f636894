/*
 * Runs a one-time choice conversation: pressing the action button inside the trigger plays the
 * opening lines, and then two switches and their labels turn on. Update watches the switches, and
 * the first one activated plays its reply and locks both switches through onlyOnce. The agree path
 * also stores failedTests = 1 in PlayerPrefs. Leaving the trigger stops any running dialog and
 * fades the voice.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaselTest : MonoBehaviour {
	public GameObject roomLeavingDialogue;
	private bool startSpeaking;
	private bool insideTrigger;
	private AudioSource audio;
	public SwitchActivator agreeSwitch;
	public SwitchActivator disagreeSwitch;
	private bool onlyOnce;
	public GameObject agreeText;
	public GameObject disagreeText;
	void Start(){
		audio = GetComponent<AudioSource> ();
		// The switches start locked and the labels hidden until the opening lines finish.
		agreeSwitch.canUseSwitch = false;
		disagreeSwitch.canUseSwitch = false;
		agreeText.SetActive (false);
		disagreeText.SetActive (false);
	}
	void OnEnable(){
		Button_Action.ActionButtonPressed += AnimalAction;
	}
	void OnDisable(){
		Button_Action.ActionButtonPressed -= AnimalAction;
	}
	void AnimalAction(){
		if (insideTrigger && !startSpeaking) {
			DialogChangeLanguage.Level3_HotelEnvyPart1 ();
			CutsceneDialog.SetSubtitles ("Oh, hey Elin.");
			CutsceneDialog.SetSubtitles ("I'm just looking at my empty room, it will never be as good as the others.");
			CutsceneDialog.SetSubtitles ("What do you think? Can it be as good as the rest of them?");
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
		// Checked every frame, and onlyOnce lets only the first switch seen win. If both are
		// active in the same frame, the agree branch runs because it is tested first.
		if (agreeSwitch.activated && !onlyOnce) {
			DialogChangeLanguage.Level3_HotelEnvyPart3 ();
			CutsceneDialog.SetSubtitles ("You're probably right... Thanks anyway.");
			CutsceneDialog.StartTalking ();
			StartCoroutine (AudioAutoFade.FadeAudio (0.1f, "in", audio));
			// Only the agree answer writes this key; the disagree branch leaves it unchanged.
			PlayerPrefs.SetInt ("failedTests", 1);
			agreeText.SetActive (false);
			disagreeText.SetActive (false);
			agreeSwitch.canUseSwitch = false;
			disagreeSwitch.canUseSwitch = false;

			onlyOnce = true;
			// Setting this makes the doneTalking block below run again after the reply, this time
			// keeping the switches off.
			startSpeaking = true;
		} else if (disagreeSwitch.activated && !onlyOnce) {
			DialogChangeLanguage.Level3_HotelEnvyPart2 ();
			CutsceneDialog.SetSubtitles ("You know what? You’re right!");
			CutsceneDialog.SetSubtitles ("With a little bit of work and willpower, I can make the best room ever.");
			CutsceneDialog.SetSubtitles ("Thanks, friend.");
			CutsceneDialog.StartTalking ();
			StartCoroutine (AudioAutoFade.FadeAudio (0.1f, "in", audio));
			agreeText.SetActive (false);
			disagreeText.SetActive (false);
			agreeSwitch.canUseSwitch = false;
			disagreeSwitch.canUseSwitch = false;

			onlyOnce = true;
			startSpeaking = true;
		}
		// Unlocks the choice only after the opening lines are done (not after the answer's reply),
		// fades the voice out and clears the dialogue lists for the next speaker.
		if (startSpeaking && CutsceneDialog.doneTalking) {
			startSpeaking = false;
			agreeSwitch.canUseSwitch = !onlyOnce;
			disagreeSwitch.canUseSwitch = !onlyOnce;
			agreeText.SetActive (!onlyOnce);
			disagreeText.SetActive (!onlyOnce);
			StartCoroutine (AudioAutoFade.FadeAudio (0.1f, "out", audio));
			DialogChangeLanguage.ClearAllLists ();
		}
	}
	void OnTriggerStay2D(Collider2D col){
		// The prompt and the action are offered only before a choice is made and while no dialog
		// runs.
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
			// Dialog is stopped only when lines remain, but the voice fades out over 1 second
			// either way.
			if (CutsceneDialog.sentences.Count != 0) {
				CutsceneDialog.StopTalking ();
				DialogChangeLanguage.ClearAllLists ();
			}
			StartCoroutine (AudioAutoFade.FadeAudio (1f, "out", audio));
			insideTrigger = false;
		}
	}
}
