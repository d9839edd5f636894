/*
 * Runs a three-question yes/no exchange with the player, then one of two closing speeches. The
 * action button, pressed while the player is inside the trigger, starts the first speech. Update
 * then enables the two switches whenever the dialog reports it is done, records a failure in
 * PlayerPrefs when the right switch is used, and queues the next question each time a switch is
 * activated. dialogueCounter carries the progress, and once it passes 3 the stored failure flag
 * picks the closing speech. Every speech queues its subtitles on CutsceneDialog before
 * StartTalking is called.
 */
using UnityEngine;

public class PrideTest : MonoBehaviour
{
    /// <summary>
    /// startSpeaking is true from the moment a speech is queued until Update sees CutsceneDialog
    /// report it done. insideTrigger follows whether the player is in the trigger.
    /// </summary>
    bool startSpeaking, insideTrigger;
    private AudioSource audio;

    /// <summary>
    /// Answer inputs: Start labels the left switch No and the right switch Yes. Update reads and
    /// clears their activated flags.
    /// </summary>
    public SwitchActivator leftSwitch, rightSwitch;

    bool onlyOnce;

    public GameObject leftText, rightText;

    bool finalText;

    /// <summary>
    /// Progress through the exchange: 0 before the first speech, 1 to 3 while the matching question
    /// waits for an answer, and 4 after the last answer.
    /// </summary>
    int dialogueCounter;

    /// <summary>
    /// Set once the closing speech is queued. After that the switches stay disabled and the closing
    /// block cannot run again.
    /// </summary>
    public bool finalTextOnlyOnce;

    public GameObject door;

    private void Start()
    {
        // Switches start unusable and labels start hidden, so nothing can be answered before the
        // first question has been asked.
        leftSwitch.canUseSwitch = false;
        rightSwitch.canUseSwitch = false;

        leftText.SetActive(false);
        rightText.SetActive(false);

        dialogueCounter = 0;

        audio = GetComponent<AudioSource>();

        rightText.GetComponent<TextMesh>().text = "Yes";
        leftText.GetComponent<TextMesh>().text = "No";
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
        if (insideTrigger)
        {
            // Only the first press starts the exchange. Later questions are driven by switch
            // activations in Update, so later presses do nothing here.
            if (dialogueCounter == 0 && !startSpeaking)
            {
                // The five lines end on the first question, whose answer arrives through the
                // switches while dialogueCounter is 1.
                CutsceneDialog.SetSubtitles("Welcome Elin, I've been expecting you. The others must have told you about me.");
                CutsceneDialog.SetSubtitles("I've been wanting to meet you ever since you stepped foot here.");
                CutsceneDialog.SetSubtitles("I've heard all about your so called achievements. You're not as weak as I thought.");
                CutsceneDialog.SetSubtitles("I just want to talk, actually, I have a few questions for you, and I want you to answer honestly.");
                CutsceneDialog.SetSubtitles("Alright, honestly, do you think you are stronger than everyone here?");
                DialogChangeLanguage.Level3_HotelPridePart1();
                CutsceneDialog.StartTalking(true);
                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                startSpeaking = true;

                // Hides the prompt text on every direct child while talking; each child must carry
                // an AnimalsShowText component.
                foreach (Transform child in transform)
                {
                    child.GetComponent<AnimalsShowText>().showText = false;
                }

                dialogueCounter++;

                // The looping clip plays alongside the subtitles, and Update fades it out when the
                // speech ends.
                audio.Play();
                audio.loop = true;
            }
        }
    }

    private void Update()
    {
        // Recomputed every frame, so switch state and answer labels follow doneTalking directly
        // until the final speech has started.
        if (CutsceneDialog.doneTalking && dialogueCounter > 0 && !finalTextOnlyOnce)
        {
            leftSwitch.canUseSwitch = true;
            rightSwitch.canUseSwitch = true;

            leftText.SetActive(true);
            rightText.SetActive(true);
        }
        else
        {
            leftSwitch.canUseSwitch = false;
            rightSwitch.canUseSwitch = false;

            leftText.SetActive(false);
            rightText.SetActive(false);
        }

        // A "Yes" (right switch) to any of the three questions, answered at counters 1 to 3,
        // stores a failure; nothing here writes 0, so failures the other tests stored are kept.
        if (dialogueCounter == 3 && rightSwitch.activated)
        {
            // These checks run before the activated flags are cleared further down in the same
            // Update, so the answer is read on the frame it was given.
            PlayerPrefs.SetInt("failedTests", 1);
        }

        if (dialogueCounter == 1 && rightSwitch.activated)
        {
            PlayerPrefs.SetInt("failedTests", 1);
        }

        if (dialogueCounter == 2 && rightSwitch.activated)
        {
            PlayerPrefs.SetInt("failedTests", 1);
        }

        // Runs once per finished speech. It clears startSpeaking, reopens the switches unless the
        // closing speech has started, fades the voice loop out over one second and empties the
        // language lists.
        if (startSpeaking && CutsceneDialog.doneTalking)
        {
            startSpeaking = false;

            if (!finalTextOnlyOnce)
            {
                leftSwitch.canUseSwitch = true;
                rightSwitch.canUseSwitch = true;
                leftText.SetActive(true);
                rightText.SetActive(true);
            }
            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));
            DialogChangeLanguage.ClearAllLists();
        }

        if (leftSwitch.activated || rightSwitch.activated && !startSpeaking)
        {
            // Clearing both activated flags makes each switch press count once. Without this, the
            // next question would be queued again on the following frame.
            leftSwitch.canUseSwitch = false;
            rightSwitch.canUseSwitch = false;

            leftSwitch.activated = false;
            rightSwitch.activated = false;

            // Each branch queues the question after the one just answered and advances the
            // counter. Example: an answer at counter 1 queues question 2 and leaves the counter at
            // 2.
            if (dialogueCounter == 1 && !startSpeaking)
            {
                CutsceneDialog.SetSubtitles("Interesting, next question.");
                CutsceneDialog.SetSubtitles("You've outsmarted all of the traps set in place by the one who came before, beaten everything thrown at you.");
                CutsceneDialog.SetSubtitles("Don't you think you are more clever than your friend whom you are trying to save?");
                DialogChangeLanguage.Level3_HotelPridePart2();                    
                CutsceneDialog.StartTalking(true);
                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                dialogueCounter++;
            }
            else if (dialogueCounter == 2 && !startSpeaking)
            {
                CutsceneDialog.SetSubtitles("Hmph, okay.");
                CutsceneDialog.SetSubtitles("Don't you think you deserve this world and all of it's riches after all you have been through?");
                DialogChangeLanguage.Level3_HotelPridePart3();
                CutsceneDialog.StartTalking(true);
                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                dialogueCounter++;
            }
            else if (dialogueCounter == 3 && !startSpeaking)
            {
                // The third answer gets only a short reply. Moving the counter to 4 lets the
                // closing block below run in this same Update.
                CutsceneDialog.SetSubtitles("Alright.");
                DialogChangeLanguage.Level3_HotelPridePart4();
                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                CutsceneDialog.StartTalking(true);
                dialogueCounter++;
            }

            // Marks a speech as running, so the switches stay closed until CutsceneDialog reports
            // it done.
            startSpeaking = true;
        }
                
        // Runs on the first Update where the counter has passed 3; finalTextOnlyOnce keeps it from
        // queueing the closing speech a second time.
        if (!finalTextOnlyOnce && dialogueCounter > 3)
        {
            // GetInt returns 0 when the key was never written, so a player who answered No three
            // times and stored no other failure hears the congratulating speech.
            if (PlayerPrefs.GetInt("failedTests") == 1)
            {
                CutsceneDialog.SetSubtitles("Ha-ha-ha-ha...");
                CutsceneDialog.SetSubtitles("You thought you were so pure.");
                CutsceneDialog.SetSubtitles("You’ve succumbed to the sins of the world. The final test.");
                CutsceneDialog.SetSubtitles("You’re just as dirty and corrupted as the rest of us, you will never save your friend.");
                CutsceneDialog.SetSubtitles("Do you even know what’s going on?");
                CutsceneDialog.SetSubtitles("Have you even thought about it or have you just mindlessly listened to the orders everyone spat at you?");
                CutsceneDialog.SetSubtitles("Well, why don’t I tell you where you are. Welcome to… Your soul.");
                CutsceneDialog.SetSubtitles("Well, your friend’s technically, but you are a big part of it. A lost one at that.");
                CutsceneDialog.SetSubtitles("What do you think, why is it you are the only creature in this world that still glows with warmth and hope?");
                CutsceneDialog.SetSubtitles("You are something that was thought to be lost, you are purity, you are his childhood.");
                CutsceneDialog.SetSubtitles("Has that idea even come to you? Ever?");
                CutsceneDialog.SetSubtitles("That big dark creature? It is a creation of your friend’s, one that was taking over.");
                CutsceneDialog.SetSubtitles("He was his darkness, he was the exact opposite of you and the light of hope that has guided you until death.");
                CutsceneDialog.SetSubtitles("What do you think will happen now that none of that exists?");
                CutsceneDialog.SetSubtitles("This world is unbalanced now, and it will crumble along with all of us in it.");
                CutsceneDialog.SetSubtitles("My name is pride, and on the floors below me are my children, for we are the deadly sins.");
                CutsceneDialog.SetSubtitles("You have succumbed to us. And thus you have failed by default.");
                CutsceneDialog.SetSubtitles("You are not pure enough to save your friend. And you never will be.");
                CutsceneDialog.SetSubtitles("I’ll give you an option, on the left, is a fire that you created kept by your friend in hope you’d return one day.");
                CutsceneDialog.SetSubtitles("It is also the only thing that can destroy you. I ask of you to jump into it, sacrifice yourself and restore balance to the world.");
                CutsceneDialog.SetSubtitles("But this also means your journey ends there.");
                CutsceneDialog.SetSubtitles("And on the right, a path that will guide you to your friend. But, once you step foot on the ground, the world will begin to shatter.");
                CutsceneDialog.SetSubtitles("If you can’t do it, as the tests have shown, your friend will finally become Soulless until his own demise.");
                CutsceneDialog.SetSubtitles("Choose now, Elin.");

                DialogChangeLanguage.Level3_HotelPridePart5();
                CutsceneDialog.StartTalking();

                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));

            }
            else
            {
                CutsceneDialog.SetSubtitles("Congratulations, Elin. You've outsmarted even me.");
                CutsceneDialog.SetSubtitles("I'll assume you want to know what is going on.");
                CutsceneDialog.SetSubtitles("Well, why don’t I tell you where you are. Welcome to… Your soul.");
                CutsceneDialog.SetSubtitles("Well, your friend’s technically, but you are a big part of it. A lost one at that.");
                CutsceneDialog.SetSubtitles("What do you think, why is it you are the only creature in this world that still glows with warmth and hope?");
                CutsceneDialog.SetSubtitles("You are something that was thought to be lost, you are purity, you are his childhood.");
                CutsceneDialog.SetSubtitles("Has that idea even come to you? That this is something more than just a hero's journey?");
                CutsceneDialog.SetSubtitles("That big dark creature? It is a creation of your friend’s, one that was taking over.");
                CutsceneDialog.SetSubtitles("He was his darkness, he was the exact opposite of you and the light of hope that has guided you until death.");
                CutsceneDialog.SetSubtitles("My name is pride, and on the floors below me are my children, for we are the deadly sins.");                
                CutsceneDialog.SetSubtitles("We've tried to trick you at every turn, but you do indeed seem pure enough.");
                CutsceneDialog.SetSubtitles("Proceed to the right, and whatever you do, do not jump into that fire. It will destroy you.");
                CutsceneDialog.SetSubtitles("Hurry, Elin. You might just actually be able to save your friend, or at least we all hope so.");

                DialogChangeLanguage.Level3_HotelPridePart6();                
                CutsceneDialog.StartTalking();

                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));

            }

            // Hides and locks the answer switches for good. From here on, the first block of
            // Update also keeps them off because finalTextOnlyOnce is true.
            finalTextOnlyOnce = true;

            leftSwitch.canUseSwitch = false;
            rightSwitch.canUseSwitch = false;
            leftText.SetActive(false);
            rightText.SetActive(false);
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // The prompt is offered only while no speech runs, and a player object on the
        // IgnoreCollision layer is not treated as present.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking && !onlyOnce)
        {
            foreach (Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = true;
            }
            insideTrigger = true;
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

            // If lines are still queued when the player leaves, the speech is cut short and the
            // language lists are cleared, so the dialog does not go on after the player has gone.
            if (CutsceneDialog.sentences.Count != 0)
            {
                CutsceneDialog.StopTalking();
                DialogChangeLanguage.ClearAllLists();
            }
            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));
            insideTrigger = false;
        }
    }
}
