/*
 * Lets the player talk to this character with the action button while in range. The trigger
 * callbacks track range and the children's prompt text. AnimalAction sets up the dialog through
 * DialogChangeLanguage and CutsceneDialog and fades in looping audio. Update fades the audio out
 * and resets the shared dialog state once CutsceneDialog reports done. The three lines are each
 * used once, in order, then the default line every time after.
 */
using UnityEngine;
using GAF.Core;

public class WeaselBehaviour : MonoBehaviour {

	private GAFBakedMovieClip clip;
	private bool isOnIdle;
	private bool insideTrigger;
	private bool startSpeaking;
	private AudioSource audio;

	private string[] texts = new string[]{"Mhm... The grass is so much darker on the other side. I wish I was there.",
	 "Oh, hello there. Where did you come from?",
	 "I really like your wings, I wish I had wings like that."
	};

	private string defaultText = "I wish I was as pretty as you.";

	// Use this for initialization
	void Start () {
		isOnIdle = true;
		clip = GetComponent<GAFBakedMovieClip>();
		audio = GetComponent<AudioSource>();
	}

	void OnEnable() {
		Button_Action.ActionButtonPressed += AnimalAction;
	}

	void OnDisable() {
		Button_Action.ActionButtonPressed -= AnimalAction;
	}

	void AnimalAction()
    {
		// Every subscribed character receives each press. insideTrigger limits the response to the
		// one in range, and startSpeaking blocks restarting a running conversation.
		if (insideTrigger && !startSpeaking) { //talk

			DialogChangeLanguage.Level3_EnvyTalk1();

			CutsceneDialog.SetSubtitles(ChoseDialog());
			CutsceneDialog.StartTalking();
			startSpeaking = true;

			foreach (Transform child in transform)
			{
				child.GetComponent<AnimalsShowText>().showText = false;
			}

			// The audio fades in over one second and loops until Update fades it out.
			StartCoroutine (AudioAutoFade.FadeAudio (1f, "in", audio));
			audio.loop = true;
		}
    }

	// Update is called once per frame
	void Update () {
		if (startSpeaking && CutsceneDialog.doneTalking) {
			startSpeaking = false;

            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));

			DialogChangeLanguage.noOrdinaryText = false;
			DialogChangeLanguage.ClearAllLists();
		}
	}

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

	void OnTriggerStay2D(Collider2D col)
    {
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

			// When the player walks off, only a conversation still holding sentences is stopped
			// and its shared lists cleared.
			if (CutsceneDialog.sentences.Count != 0) {
				DialogChangeLanguage.noOrdinaryText = false;
				DialogChangeLanguage.ClearAllLists();
				CutsceneDialog.StopTalking();
			}
           
			insideTrigger = false;
        }
    }
}
