/*
 * Runs a one-time laziness test. The first action press in the trigger queues a speech asking the
 * player to stay still. When that speech ends, a coroutine waits 30 seconds and stores a failure
 * in PlayerPrefs if the player never left the trigger. OnTriggerStay2D sets playerStillHere, and
 * the first exit clears it for good through playerLeftOnceAlready. The first exit that happens
 * while no speech runs also queues a short line telling the player to move on.
 */
using System.Collections;
using UnityEngine;

public class SlothTest : MonoBehaviour
{
    bool startSpeaking, insideTrigger, playerStillHere, playerLeftOnceAlready, talkedOnceAlready;

    private AudioSource audio;

    private void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
        Button_Action.ActionButtonPressed += AnimalAction;
    }

    private void OnDisable()
    {
        Button_Action.ActionButtonPressed -= AnimalAction;
    }

    private void AnimalAction()
    {
        // talkedOnceAlready is set before the speech starts, so only the first press gets through
        // and later presses are ignored.
        if (insideTrigger && !talkedOnceAlready)
        {
            talkedOnceAlready = true;
            if (!startSpeaking)
            {
                DialogChangeLanguage.Level3_HotelSlothPart1();
                CutsceneDialog.SetSubtitles("Oh, greetings little one.");
                CutsceneDialog.SetSubtitles("You’ve made it far, I’m surprised, no really, I thought you’d end up dead in some dirty hole.");
                CutsceneDialog.SetSubtitles("Say, you must be tired.");
                CutsceneDialog.SetSubtitles("Why don’t you just sit here, for one minute and do nothing? I’m serious, just don’t move a muscle.");
                CutsceneDialog.StartTalking(true);
                startSpeaking = true;

                foreach (Transform child in transform)
                {
                    child.GetComponent<AnimalsShowText>().showText = false;
                }
                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                audio.loop = true;
            }
        }
    }

    private void Update()
    {
        if (startSpeaking && CutsceneDialog.doneTalking)
        {
            StartCoroutine(CheckIfPlayerStillThere());
            startSpeaking = false;
            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));
            DialogChangeLanguage.ClearAllLists();
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // Once the player has talked, the prompt and insideTrigger are no longer refreshed.
        // playerStillHere keeps whatever value it had until the next exit.
        if (!talkedOnceAlready)
        {
            if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking)
            {
                foreach (Transform child in transform)
                {
                    child.GetComponent<AnimalsShowText>().showText = true;
                }

                // After any exit this stays false, so coming back does not count as having stayed.
                if (!playerLeftOnceAlready)
                {
                    playerStillHere = true;
                }
                insideTrigger = true;
            }
        }        
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
            foreach (Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = false;
            }

            if (CutsceneDialog.sentences.Count != 0)
            {
                CutsceneDialog.StopTalking();
                DialogChangeLanguage.ClearAllLists();
            }

            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));

            // Plays only on the first exit, and only if startSpeaking is false at that moment.
            if (!startSpeaking && !playerLeftOnceAlready)
            {
                DialogChangeLanguage.Level3_HotelSlothPart2();
                CutsceneDialog.SetSubtitles("Why are you so stubborn? Get out of here, the little princess wanted to talk to you upstairs.");
                CutsceneDialog.StartTalking();

                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
            }
           

            playerLeftOnceAlready = true;

            playerStillHere = false;

            insideTrigger = false;
        }
    }

    IEnumerator CheckIfPlayerStillThere()
    {
        // Example: if the speech ends at 10 s, the check runs at 40 s. Leaving at any point before
        // then has cleared playerStillHere, and no failure is stored.
        yield return new WaitForSeconds(30);

        if (playerStillHere)
        {
            DialogChangeLanguage.Level3_HotelSlothPart3();
            CutsceneDialog.SetSubtitles("See, being lazy always pays off.");
            CutsceneDialog.StartTalking();
            StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));

            PlayerPrefs.SetInt("failedTests", 1);
        }   
    }
}
