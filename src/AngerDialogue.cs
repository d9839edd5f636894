/*
 * A character behind a trigger that talks when asked. While the player is inside, the child
 * AnimalsShowText prompts show, and the action button queues two subtitle lines, starts the
 * dialogue and fades in a looping track. Update fades the track out and clears the dialogue lists
 * once CutsceneDialog reports it has finished. Leaving the trigger hides the prompts, cuts off any
 * unfinished dialogue and fades the track out.
 */
using UnityEngine;

public class AngerDialogue : MonoBehaviour {

    bool insideTrigger;
    bool startSpeaking;

    AudioSource audio;

	void Start () {
        audio = GetComponent<AudioSource>();
	}

    void OnEnable()
    {
        Button_Action.ActionButtonPressed += AnimalAction;
    }

    void OnDisable()
    {
        Button_Action.ActionButtonPressed -= AnimalAction;
    }

    void AnimalAction()
    {
        // startSpeaking stops a second press from queuing the lines again while the dialogue is
        // running.
        if(insideTrigger && !startSpeaking)
        {
            DialogChangeLanguage.Level3_HotelAnger();

            CutsceneDialog.SetSubtitles("What do you want?! Get out! I'll break your bones!");
            CutsceneDialog.SetSubtitles("Also, don't feed that giant worm anymore! He's already too fat.");
            CutsceneDialog.StartTalking(true);

            startSpeaking = true;
            foreach(Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = false;
            }

            StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));

            audio.loop = true;
        }
    }
	
	void Update () {
        if(startSpeaking && CutsceneDialog.doneTalking)
        {
            startSpeaking = false;
            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));

            DialogChangeLanguage.ClearAllLists();
        }
	}

	void OnTriggerStay2D(Collider2D col)
    {
        // Using Stay rather than Enter shows the prompts again after a finished conversation
        // without the player having to leave. Players on the IgnoreCollision layer are skipped.
        if(col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking)
        {
            foreach(Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = true;
            }
            insideTrigger = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
            foreach(Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = false;
            }
            // Stops only when sentences remain, meaning the conversation was cut short.
            if(CutsceneDialog.sentences.Count != 0)
            {
                CutsceneDialog.StopTalking();
                DialogChangeLanguage.ClearAllLists();
            }

            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));

            insideTrigger = false;
        }
    }
}
