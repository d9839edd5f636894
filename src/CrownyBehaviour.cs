/*
 * Runs an NPC that idles, sometimes wanders, and speaks when the player presses the action button
 * inside its trigger. RandomAct re-arms itself every 4 seconds to start walks. Update reads baked
 * clip frame numbers to end walks and talks and to enter the talk sequence, and the trigger
 * callbacks toggle the child prompts and gate AnimalAction. Each talk uses the next unused line,
 * then repeats defaultText.
 */
using UnityEngine;
using System.Collections;
using GAF;
using GAF.Core;

public class CrownyBehaviour : MonoBehaviour {
	private GAFBakedMovieClip clip;
	private bool isOnIdle;
	private bool queueForYawn;

	private bool goRight;
	public bool canWalk;
	private bool walking;
	private bool walkedONce;

	private bool insideTrigger;
	private bool startSpeaking;
	private AudioSource audio;
	private string[] texts = { "Hey! Don't touch that! It's mine!", "I want it all, I am the king, I should save us... Hey, were you evesdropping?", "If you don't remember, I'm the king! Look at my shiny crown! Now leave me alone." };
	private string defaultText = "Obey your king and leave me alone! And don't touch anything!";
	void Start(){
		isOnIdle = true;
		clip = GetComponent<GAFBakedMovieClip> ();
		StartCoroutine (RandomAct ());
		audio = GetComponent<AudioSource> ();
	}
	void OnEnable(){
		Button_Action.ActionButtonPressed += AnimalAction;
	}
	void OnDisable(){
		Button_Action.ActionButtonPressed -= AnimalAction;
	}
	/// <summary>
	/// SwitchState runs before the dialog starts: from idle it queues the talk sequence, and during
	/// a walk it stops and plays Idle at once.
	/// </summary>
	void AnimalAction(){
		if (insideTrigger && !startSpeaking) {
			SwitchState ();
			DialogChangeLanguage.Level1_GreedTalk ();
			CutsceneDialog.SetSubtitles (ChoseDialog ());
			CutsceneDialog.StartTalking (true);
			startSpeaking = true;
			foreach (Transform child in transform) {
				child.GetComponent<AnimalsShowText> ().showText = false;
			}
			audio.Play ();
			audio.loop = true;
		}
	}
	void Update(){
		// Once no dialog is running, any non-idle sequence, walking or talking, ends at frame 115
		// through SwitchState back to Idle.
		if (!isOnIdle)
			if(!startSpeaking && clip.currentFrameNumber == 115)
				SwitchState ();

		// The pending talk waits until the clip reaches frame 67 before Talk starts, so the switch
		// happens on that frame.
		if (queueForYawn)
			if (clip.currentFrameNumber == 67) {
				clip.setSequence ("Talk", true);
				queueForYawn = false;
			}
		
		// When the dialog finishes, the looping voice stops and the shared dialog flags and lists
		// are reset for the next speaker.
		if(startSpeaking && CutsceneDialog.doneTalking){
			startSpeaking = false;
			audio.Stop ();
			DialogChangeLanguage.noOrdinaryText = false;
			DialogChangeLanguage.ClearAllLists ();
		}
	}
	/// <summary>
	/// Example: the first call returns texts[0] with index 0, the second texts[1], the third
	/// texts[2]; from the fourth call on, it returns defaultText with index 3.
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
	void FixedUpdate(){
		if (walking) {
			if (goRight) {
				transform.Translate (Vector2.right * Time.deltaTime * 0.25f);
			} else {
				transform.Translate (-Vector2.right * Time.deltaTime * 0.25f);
			}
		}
	}
	public void SwitchState(){
		walking = false;
		if (isOnIdle)
			queueForYawn = true;
		else
			clip.setSequence ("Idle", true);
		
		isOnIdle = !isOnIdle;
	}

	/// <summary>
	/// Every 4 seconds, if the NPC is idle, allowed to walk and silent, Random.Range(1, 6) gives
	/// 1–5, and a 4 or 5 (2 in 5) starts a walk. If that check fails while a walk is running, the
	/// walk stops and Idle plays. The coroutine then restarts itself.
	/// </summary>
	private IEnumerator RandomAct(){
		yield return new WaitForSeconds (4f);
		if (isOnIdle && canWalk && !startSpeaking) {
			int random;
			random = Random.Range (1, 6);
			if (random >= 4) {
				
				isOnIdle = false;
				goRight = !goRight;
				if (goRight) {
					transform.rotation = Quaternion.identity;
					if (walkedONce)
						transform.position = transform.position - new Vector3 (1, 0, 0);
				} else {
					transform.rotation = Quaternion.Euler(new Vector3(0, 180f, 0)) ;
					transform.position = transform.position + new Vector3 (1, 0, 0);
				}
				walking = true;
				clip.setSequence ("Walk", true);
				walkedONce = true;
			}
		}
         
         else if (walking){
			clip.setSequence ("Idle", true);
			isOnIdle = true;
			walking = false;
		}
		StartCoroutine(RandomAct());
		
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
			if(CutsceneDialog.sentences.Count != 0){
				DialogChangeLanguage.noOrdinaryText = false;
				DialogChangeLanguage.ClearAllLists ();
				CutsceneDialog.StopTalking ();
			}
			insideTrigger = false;
		}
	}
}
