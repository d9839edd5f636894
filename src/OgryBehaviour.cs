/*
 * Runs a character that idles, yawns and speaks a line when the action button is pressed while the
 * player is in range. The trigger callbacks track range and toggle the children's prompt text, and
 * AnimalAction starts the dialog and looping audio. Update drives the idle and yawn animation and,
 * once CutsceneDialog reports done, stops the audio and resets the shared dialog state. The three
 * lines are each spoken once, in order, then the default line repeats.
 */
using UnityEngine;
using GAF.Core;

public class OgryBehaviour : MonoBehaviour {

	private GAFBakedMovieClip clip;
	private bool isOnIdle;
	private bool queueForYawn;
	private bool insideTrigger;
	private bool startSpeaking;
	private AudioSource audio;

	private string[] texts = new string[]{"You are supposed to save him? Huh, funny...",
		"I could do it, but it would be such a drag to move, it's nice here...",
		"You're really the one? Then go, save him, save the world..."
	};

	private string defaultText = "God, you're such a drag... go already! Let me rest...";

	// Use this for initialization
	void Start () {
		isOnIdle = true;
		clip = GetComponent<GAFBakedMovieClip>();
		audio = GetComponent<AudioSource>();
	}

	void OnEnable() {
		// Each subscription is paired with a removal in OnDisable, so a disabled instance stops
		// receiving presses.
		Button_Action.ActionButtonPressed += AnimalAction;
	}

	void OnDisable() {
		Button_Action.ActionButtonPressed -= AnimalAction;
	}

    /// <summary>
    /// Runs for every subscribed animal on each press, so the insideTrigger check lets only the
    /// one the player stands by talk.
    /// </summary>
    void AnimalAction()
    {
		// Talking toggles the animation state: from idle it queues the yawn, and from the yawn
		// cycle it returns to Idle.
		if (insideTrigger && !startSpeaking) { //talk
			SwitchState();

			DialogChangeLanguage.Level1_SlothTalk();

			CutsceneDialog.SetSubtitles(ChoseDialog());
			CutsceneDialog.StartTalking(true);
			startSpeaking = true;

			foreach (Transform child in transform)
			{
				child.GetComponent<AnimalsShowText>().showText = false;
			}

			audio.Play();
			audio.loop = true;
		}
    }

	// Update is called once per frame
	void Update () {
		// After speech is over and the clip reaches frame 160, the character drops back to Idle.
		if (!isOnIdle && !startSpeaking && clip.currentFrameNumber == 160)
			SwitchState();

		if (queueForYawn) {
			// The queued yawn starts only when the current clip shows frame 54; until then the
			// flag stays set.
			if (clip.currentFrameNumber == 54) {
				clip.setSequence("Yawn", true);
				queueForYawn = false;
			} 
		}
	
		// Stopping the audio and clearing the shared lists undoes what AnimalAction set up for
		// this conversation.
		if (startSpeaking && CutsceneDialog.doneTalking) {
			startSpeaking = false;
			audio.Stop();

			DialogChangeLanguage.noOrdinaryText = false;
			DialogChangeLanguage.ClearAllLists();
		}
	}

	/// <summary>
	/// Used lines are blanked in place. With these three lines, the first call returns index 0, the
	/// second 1 and the third 2, and every later call returns the default with index 3. The chosen
	/// index is handed to DialogChangeLanguage with noOrdinaryText set.
	/// </summary>
	private string ChoseDialog() {
		for (int i = 0; i < 3; i++) {
			if (texts[i] != string.Empty) {
				string retText = texts[i];
				texts[i] = string.Empty;

				DialogChangeLanguage.noOrdinaryText = true;
				DialogChangeLanguage.noOrdinaryTextIndex = i;

				return retText;
			}
		}

		DialogChangeLanguage.noOrdinaryText = true;
		DialogChangeLanguage.noOrdinaryTextIndex = 3;

		return defaultText;
	}

	public void SwitchState() {
		if (isOnIdle) //go into yawn cycle
			queueForYawn = true;
		else //get out of yawn cycle
			clip.setSequence("Idle", true);

		isOnIdle = !isOnIdle;
	}

	void OnTriggerStay2D(Collider2D col)
    {
        // Players on the IgnoreCollision layer are skipped, and the prompt stays hidden while a
        // conversation runs.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking)
        {
			foreach (Transform child in transform)
			{
				child.GetComponent<AnimalsShowText>().showText = true;
			}

			insideTrigger = true;
        }
    }

	void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
			foreach (Transform child in transform)
			{
				child.GetComponent<AnimalsShowText>().showText = false;
			}

			// A conversation that still holds sentences is stopped and its shared lists cleared;
			// startSpeaking is left for Update to clear when doneTalking is seen.
			if (CutsceneDialog.sentences.Count != 0) {
				DialogChangeLanguage.noOrdinaryText = false;
				DialogChangeLanguage.ClearAllLists();
				CutsceneDialog.StopTalking();
			}
			insideTrigger = false;
        }
    }
}
