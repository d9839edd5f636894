/*
 * Runs a talking NPC: pressing the action button inside its trigger moves the baked clip toward
 * its talk sequence, plays one line and fades in a looping voice. Update reads clip frame numbers
 * to enter Talk and to return to Idle after the dialog. It also fades the voice and clears the
 * dialog state once CutsceneDialog reports doneTalking. Lines come from texts in order, then
 * defaultText repeats.
 */
using UnityEngine;
using GAF;
using GAF.Core;

public class WormBehavior : MonoBehaviour {
	private GAFBakedMovieClip clip;
	private bool isOnIdle;
	private bool queueForYawn;
	private bool insideTrigger;
	private bool startSpeaking;
	private AudioSource audio;
	private string[] texts = { "Hungry, hungry, me hungry! But me can not eat you! Boss says no-no.", "You fluffy and meaty, mmm.", "Me hungry since friend dark, not much to eat." };
	private string defaultText = "Go away, or me eat you.";
	void Start(){
		isOnIdle = true;
		clip = GetComponent<GAFBakedMovieClip> ();
		audio = GetComponent<AudioSource> ();
	}
	void OnEnable(){
		Button_Action.ActionButtonPressed += AnimalAction;
	}
	void OnDisable(){
		Button_Action.ActionButtonPressed -= AnimalAction;
	}
	void AnimalAction(){
		if (insideTrigger && !startSpeaking) {
			SwitchState ();
			DialogChangeLanguage.Level3_GluttonyTalk1 ();
			CutsceneDialog.SetSubtitles (ChoseDialog ());
			CutsceneDialog.StartTalking (true);
			startSpeaking = true;
			foreach (Transform child in transform) {
				child.GetComponent<AnimalsShowText> ().showText = false;
			}
			audio.Play ();
			StartCoroutine (AudioAutoFade.FadeAudio (0.2f, "in", audio));
			audio.loop = true;
		}
	}
	void Update(){
		// Outside dialog, reaching frame 138 of a non-idle sequence switches back to Idle.
		if (!isOnIdle)
			if (!startSpeaking && clip.currentFrameNumber == 138)
				SwitchState ();

		if (queueForYawn)
			if (clip.currentFrameNumber == 70) {
				clip.setSequence ("Talk", true);
				queueForYawn = false;
			}
		
		if(startSpeaking && CutsceneDialog.doneTalking){
			startSpeaking = false;
			StartCoroutine (AudioAutoFade.FadeAudio(1f, "out", audio));
			DialogChangeLanguage.noOrdinaryText = false;
			DialogChangeLanguage.ClearAllLists ();
		}
	}
	/// <summary>
	/// Example: calls 1–3 return texts[0], texts[1] and texts[2], blank them and set the index to
	/// 0, 1 and 2; call 4 onward returns defaultText with index 3.
	/// </summary>
	string ChoseDialog(){
		for (int i = 0; i < 3; i++) {
			if (texts [i] != string.Empty) {
				string txt = texts [i];
				texts [i] = string.Empty;
				DialogChangeLanguage.noOrdinaryText = true;
				DialogChangeLanguage.noOrdinaryTextIndex = i;
				return txt;
			}

				
		}
		DialogChangeLanguage.noOrdinaryText = true;
		DialogChangeLanguage.noOrdinaryTextIndex = 3;
		return defaultText;
	}
	/// <summary>
	/// Toggles the idle state: from idle it only queues Talk, otherwise it plays Idle at once.
	/// </summary>
	public void SwitchState(){
		if (isOnIdle)
			queueForYawn = true;
		else
			clip.setSequence ("Idle", true);

		isOnIdle = !isOnIdle;
	}
	void OnTriggerStay2D(Collider2D col){
		if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && !startSpeaking) {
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
			// Leaving mid-dialog drops the remaining lines and resets the shared dialog flags.
			if (CutsceneDialog.sentences.Count != 0) {
				DialogChangeLanguage.noOrdinaryText = false;
				DialogChangeLanguage.ClearAllLists ();
				CutsceneDialog.StopTalking ();
			}
			insideTrigger = false;
		}
	}
}
