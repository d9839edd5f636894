/*
 * Drives a receptionist that greets the player once, then answers further action presses with a
 * random short line, with a longer speech on the tenth of those presses. AnimalAction queues
 * speech while the player is in the trigger. Update clears startSpeaking and sets spokenAlready
 * once CutsceneDialog reports the speech done, and the trigger callbacks show or hide the prompt
 * text on the children. Separately, Update watches the baked animation clip and picks an idle or
 * wave sequence at two fixed frames.
 */
using UnityEngine;

public class ReceptionistBehavior : MonoBehaviour
{
    private GAF.Core.GAFBakedMovieClip clip;
    
    /// <summary>
    /// startSpeaking blocks new speech and the prompt until the current lines finish. spokenAlready
    /// switches action presses from the greeting to the random lines.
    /// </summary>
    bool isOnIdle, insideTrigger, startSpeaking;

    private AudioSource audio;

    bool spokenAlready;

    /// <summary>
    /// Counts calls to ChooseFunnyTalk. It is never reset, so the long speech is reached only once.
    /// </summary>
    int usesCounter;

    private void Start()
    {
        isOnIdle = true;
        clip = GetComponent<GAF.Core.GAFBakedMovieClip>();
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
        if (insideTrigger)
        {
            // The greeting plays until a speech has finished. spokenAlready is set in Update when
            // the speech ends, not when it starts.
            if (!startSpeaking && !spokenAlready)
            {
                DialogChangeLanguage.Level3_HotelReceptionistPart1();
                CutsceneDialog.SetSubtitles("Welcome to the 'End of The Line Motel'.");
                CutsceneDialog.SetSubtitles("Your visit has been booked in advance in anticipation.");
                CutsceneDialog.SetSubtitles("We are well aware of your speaking disability, therefore...");
                CutsceneDialog.SetSubtitles("We have placed specialized speaking switches in some rooms");
                CutsceneDialog.SetSubtitles("Please enjoy your hopefuly short stay.");
                CutsceneDialog.StartTalking();
                startSpeaking = true;

                foreach (Transform child in transform)
                {
                    child.GetComponent<AnimalsShowText>().showText = false;
                }
                StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", audio));
                audio.loop = true;
            }
            else if (!startSpeaking && spokenAlready)
            {
                ChooseFunnyTalk();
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
        // Ends the speech state once per finished speech and fades the looping voice out over one
        // second.
        if (startSpeaking && CutsceneDialog.doneTalking)
        {
            startSpeaking = false;
            spokenAlready = true;
            StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", audio));
            DialogChangeLanguage.ClearAllLists();
        }

        // Checked every frame, so ChooseEmote runs on each Update in which the clip sits on frame
        // 59 or 95, and the clip can change sequence at those points.
        if (clip.currentFrameNumber == 59)
        {
            ChooseEmote();
        }
        else if (clip.currentFrameNumber == 95)
        {
            ChooseEmote();
        }
    }  

    void ChooseFunnyTalk()
    {
        usesCounter++;

        // The int overload of Random.Range excludes its upper bound, so the value is 1, 2 or 3,
        // each equally likely.
        float funnyTalk = Random.Range(1, 4);

        // Every random branch excludes usesCounter 10, so the tenth call always falls through to
        // the long speech. Calls 1 to 9, and 11 onward, pick a random line.
        if (funnyTalk==1 && usesCounter!=10)
        {
            DialogChangeLanguage.Level3_HotelReceptionisPart2();
            CutsceneDialog.SetSubtitles("Property owned by Pride Inc.");
            CutsceneDialog.StartTalking();   
        }
        else if (funnyTalk == 2 && usesCounter != 10)
        {
            DialogChangeLanguage.Level3_HotelReceptionisPart3();
            CutsceneDialog.SetSubtitles("SELF DESTRUCT MECHANISM INITIATED.");
            CutsceneDialog.StartTalking();           
        }
        else if (funnyTalk == 3 && usesCounter != 10)
        {
            CutsceneDialog.SetSubtitles("You are now on hold. Please enjoy the eerie elevator music that comes.");
            CutsceneDialog.StartTalking();        
        }
        else if(usesCounter==10)
        {
            DialogChangeLanguage.Level3_HotelReceptionisPart4();
            CutsceneDialog.SetSubtitles("You really are lonely, aren't you? Out of all the creatures here, you are talking to a robot.");
            CutsceneDialog.SetSubtitles("What the hell do you think I can tell you? The meaning of life? I'm not Siri.");
            CutsceneDialog.SetSubtitles("Or do you perhaps want me to tell you the weather? Or schedule an appointment?");
            CutsceneDialog.SetSubtitles("I'm not a bloody secretary, I'm just a sad little robot trying to make a living.");
            CutsceneDialog.SetSubtitles("I have children you know, do you even know how much oil costs these days?");
            CutsceneDialog.SetSubtitles("Just go to the elevator and let me do my damn job.");
            CutsceneDialog.SetSubtitles("First a divorce request, now this... Pff, who is she to tell me I have a drinking problem.");
            CutsceneDialog.SetSubtitles("Oh, ugh, I got carried away. Just... Let's keep this between the two of us, shall we?");            
            CutsceneDialog.StartTalking();
        }
    }

    void ChooseEmote()
    {
        // Yields 1, 2 or 3, and only 3 selects the wave, so about one pick in three waves and the
        // rest return to idle.
        float wave = Random.Range(1, 4);
        
        if (wave == 3)
        {
            clip.setSequence("Wave", true);                  
        }
        else
        {
            clip.setSequence("Idle", true);            
        }
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        // The prompt and insideTrigger are set only while no speech runs and the player object is
        // not on the IgnoreCollision layer.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !startSpeaking)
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

            // Lines still queued mean the player left mid-speech, so the speech is stopped and the
            // lists are cleared.
            if (CutsceneDialog.sentences.Count != 0)
            {
                CutsceneDialog.StopTalking();
                DialogChangeLanguage.ClearAllLists();
            }
            insideTrigger = false;
        }
    }
}
