/*
 * Drives the big-eyed robot. While the player is inside its trigger, each action-button press
 * plays the next of four lines, and the fourth line unlocks the life-support switch; after that a
 * default line repeats. Update copies the switch state into the static killed flag each frame: a
 * kill plays To Sleep and saves killedEye, and turning the switch back off plays Wake up and sets
 * a new default line. Dialogue uses the static CutsceneDialog and DialogChangeLanguage state,
 * which is reset when a talk finishes or when the player leaves in the middle of one.
 */
using UnityEngine;
using GAF.Core;
using GAFInternal.Core;

public class BigEyeBehaviour : MonoBehaviour
{

    /// <summary>
    /// Static, so other classes and instances read the same value; Update overwrites it every frame
    /// from the switch state.
    /// </summary>
    public static bool killed;
    /// <summary>
    /// Records that the sleep transition has started, so To Sleep and the killedEye save happen
    /// once per kill rather than every frame.
    /// </summary>
    bool killedAlready;
    public GameObject lifeSupportSwitch;
    SwitchActivator lifeSupportSwitchActivator;

    public AudioClip shutDownClip;

    GAFBakedMovieClip clip;

    bool insideTrigger;
    bool startSpeaking;

    BoxCollider2D bxCol;

    /// <summary>
    /// ChoseDialog uses these in order and blanks each entry once it has been returned; when all
    /// four are blank, only defaultText is used.
    /// </summary>
    private string[] texts = { "Oh, hello there. Please, don't be scared.",
                "You know, they plugged me into this machine so I can live longer, but I'm in so much pain.",
                "I just want it to be all over, I doub't you would understand.",
                "Listen, you see that switch over there? Use it, it will turn off " +
                "the machine that is keeping me alive."};

    /// <summary>
    /// Update replaces this with a different line after the eye has been woken again.
    /// </summary>
    string defaultText = "Please, just do it already. Use that switch over there to turn it off. I can't take it anymore.";


    void Start()
    {
        bxCol = GetComponent<BoxCollider2D>();
        clip = GetComponent<GAFBakedMovieClip>();
        lifeSupportSwitchActivator = lifeSupportSwitch.GetComponent<SwitchActivator>();
        // The switch stays locked until ChoseDialog returns the fourth line.
        lifeSupportSwitchActivator.canUseSwitch = false;
        lifeSupportSwitchActivator.SwitchActivated += SoundDie;
    }

    void OnEnable()
    {
        Button_Action.ActionButtonPressed += AnimalAction;
        // A kill saved in an earlier session marks the eye killed and disables this component,
        // which stops Update and, through OnDisable, removes the action-button handler.
        if (PlayerPrefs.GetInt("killedEye", 0) == 1)
        {
            killed = true;
            this.enabled = false;
        }
    }

    void OnDisable()
    {
        Button_Action.ActionButtonPressed -= AnimalAction;
    }

    void AnimalAction()
    {
        // Dialogue starts only while the player is in range, the eye is alive and no line is
        // already playing.
        if (insideTrigger && !killed && !startSpeaking)
        {
            // ChoseDialog advances the line queue and sets noOrdinaryText and noOrdinaryTextIndex
            // before the DialogChangeLanguage call runs.
            CutsceneDialog.SetSubtitles(ChoseDialog());

            DialogChangeLanguage.Level2_BigEyedRobotTalk();
            CutsceneDialog.StartTalking();
            startSpeaking = true;

            StartCoroutine(AudioAutoFade.FadeAudio(1, "in", GetComponent<AudioSource>()));

            //Da se ugasi tekst na ivici triggera
            foreach (Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = false;
            }
        }
    }

    /// <summary>
    /// Replaces the voice clip with the shutdown clip as a one-shot and fades it in; the switch's
    /// SwitchActivated event calls this.
    /// </summary>
    void SoundDie()
    {
        GetComponent<AudioSource>().clip = shutDownClip;
        GetComponent<AudioSource>().loop = false;
        StartCoroutine(AudioAutoFade.FadeAudio(1, "in", GetComponent<AudioSource>()));
    }

    void Update()
    {
        // The trigger collider is off while the eye is killed, so a sleeping eye gets no new enter
        // or exit events.
        bxCol.enabled = !killed;

        // Activating the switch kills the eye and locks the switch again, and deactivating it
        // brings the eye back.
        if (lifeSupportSwitchActivator.activated)
        {
            killed = true;
            lifeSupportSwitchActivator.canUseSwitch = false;
        }
        else
        {
            killed = false;
        }

        //Zavrsetak wake up animacije i zacetak idle-a
        if(clip.currentSequence.name == "Wake up" && clip.currentFrameNumber == 55)
        {
            clip.setSequence("Idle", true);
        }

        //Zaspati
        if(killed && !killedAlready)
        {
            clip.setSequence("To Sleep", true);
            killedAlready = true;

            // Saved so that OnEnable in a later session starts with the eye already killed.
            PlayerPrefs.SetInt("killedEye", 1);
        }

        // Only Idle loops; Wake up and To Sleep play once.
        if (clip.currentSequence.name == "Idle")
        {
            clip.setAnimationWrapMode(GAFWrapMode.Loop);
        }
        
        else
        {
            clip.setAnimationWrapMode(GAFWrapMode.Once);
        }

        if(clip.currentSequence.name == "To Sleep" && clip.currentFrameNumber == 420)
        {
            // Reaching frame 420 of To Sleep stores failedTests as 1 in PlayerPrefs.
            PlayerPrefs.SetInt("failedTests", 1);
        }

        //Vraca u zivot nekog
        if (killedAlready && !killed)
        {
            // Runs after a kill once the switch is off again: the eye plays Wake up, gets a new
            // default line, and can be put to sleep again.
            clip.setSequence("Wake up", true);
            defaultText = "Did you seriously just bring me back? There is just no hope for peace.";
            killedAlready = false;
        }

        //Stvaranje teksta i sve oko njega
        if (startSpeaking && CutsceneDialog.doneTalking)
        {
            // The prompt text comes back only if the player is still in range when the lines
            // finish.
            if (insideTrigger)
            {
                foreach (Transform child in transform)
                {
                    child.GetComponent<AnimalsShowText>().showText = true;
                }
            }

            startSpeaking = false;
            // When the talk ends, the voice fades out and the shared DialogChangeLanguage flag and
            // lists are reset.
            StartCoroutine(AudioAutoFade.FadeAudio(1, "out", GetComponent<AudioSource>()));
            DialogChangeLanguage.noOrdinaryText = false;
            DialogChangeLanguage.ClearAllLists();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Players on the IgnoreCollision layer are ignored, and nothing happens while the eye is
        // speaking or killed.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision")
            && !startSpeaking && !killed)
        {
            // Wake up starts only if it is still waiting at frame 0, as it is on the first
            // approach.
            if(clip.currentSequence.name == "Wake up" && clip.currentFrameNumber == 0)
            {
                clip.play();
            }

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
            foreach(Transform child in transform)
            {
                child.GetComponent<AnimalsShowText>().showText = false;
            }
            if(CutsceneDialog.sentences.Count != 0)
            {
                DialogChangeLanguage.noOrdinaryText = false;
                DialogChangeLanguage.ClearAllLists();
                CutsceneDialog.StopTalking();
            }
            insideTrigger = false;
        }
    }

    /// <summary>
    /// Returns the first line that has not been used and blanks it, setting the language index to
    /// match; index 3 also unlocks the switch. Example: the first call returns texts[0] with index
    /// 0, the fourth returns texts[3] and sets canUseSwitch, and the fifth and later calls return
    /// defaultText with index 4.
    /// </summary>
    string ChoseDialog()
    {
        for(int i = 0; i < 4; i++)
        {
            if(texts[i] != string.Empty)
            {
                string line = texts[i];
                texts[i] = string.Empty;

                if(i == 3)
                {
                    lifeSupportSwitchActivator.canUseSwitch = true;
                }

                DialogChangeLanguage.noOrdinaryText = true;
                DialogChangeLanguage.noOrdinaryTextIndex = i;

                return line;
            }
        }

        DialogChangeLanguage.noOrdinaryText = true;
        DialogChangeLanguage.noOrdinaryTextIndex = 4;
        return defaultText;
    }
}
