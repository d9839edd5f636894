/*
 * Shows cutscene subtitles one queued line at a time and waits for the action button between
 * lines. Other code queues text with SetSubtitles and calls StartTalking. WriteLine then raises
 * static flags, and Update and FixedUpdate turn those flags into fades of the text, background and
 * prompt, and into movement of the hopeLight object. Once the prompt shows, the action button
 * starts NextLine, which drops the shown line and calls StartTalking again. When the queue is
 * empty, lastLine is set: Update fades everything out and runs DestroyLine, which restores jumping
 * and sets doneTalking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Scripts/Global/Other/CutsceneDialog")]

public class CutsceneDialog : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Queue of lines still to show; index 0 is the line on screen, and NextLine removes items only
    /// from the front.
    /// </summary>
    public static List<string> sentences = new List<string>();
    /// <summary>
    /// Counts lines advanced past in this run. It is raised only when a line remains after a
    /// removal, so with three lines it goes 0, 1, 2 and stays 2 after the last press; DestroyLine
    /// then resets it.
    /// </summary>
    public static int currentSentenceIndex = 0;
    static bool useCollider;
    public GameObject hopeLight;
    /// <summary>
    /// Set once the light has been switched to idle for the current line, so Update does that only
    /// once; WriteLine clears it for each new line.
    /// </summary>
    static bool stopHopeLight;
    Vector3 smoothDampVec = Vector3.zero;
    public Text subsTextObj;
    public Image backgroundObj;
    public Image spaceObj;
    static string currentSentence;

    static bool changeSentenceOnce;

    /// <summary>
    /// True from WriteLine until the ending. FixedUpdate fades the text and background in while it
    /// is set, and ShowSpace only shows the prompt while it holds.
    /// </summary>
    static bool startFadingIn;
    static bool startFadingOut;
    /// <summary>
    /// True while the continue prompt is shown; Action acts only then and clears it, so one press
    /// advances exactly one line.
    /// </summary>
    static bool fadeInSpace;
    static bool lastLine;

    public static bool doneTalking;

    static bool spaceIn;
    static bool spaceOut;

    /// <summary>
    /// Copied into PlayerBehaviour.canJump for every line. Only the StartTalking overload with a
    /// parameter changes it, so later lines keep the last value passed.
    /// </summary>
    static bool shouldJump;
    #endregion

    #region Virtual Methods
    void OnEnable()
    {
        Button_Action.ActionButtonPressed += Action;
    }

    void OnDisable()
    {
        Button_Action.ActionButtonPressed -= Action;
    }

    /// <summary>
    /// Called by the action button event and ignored until the prompt shows, so presses during a
    /// fade-in cannot skip a line.
    /// </summary>
    void Action()
    {
        if (fadeInSpace)
        {
            CoroutineManager.Core.startCoroutine(NextLine());
            fadeInSpace = false;
        }
    }
    #endregion

    #region Public Methods
    public static void SetSubtitles(string sentence)
    {
        sentences.Add(sentence);
    }

    /// <summary>
    /// Puts the front line on screen, or with an empty queue requests the fade-out; NextLine calls
    /// this after each removal, so this is also how a dialog ends.
    /// </summary>
    public static void StartTalking()
    {
        doneTalking = false;
        if (sentences.Count != 0)
        {
            CoroutineManager.Core.startCoroutine(WriteLine(sentences[0]));
        }
        else
        {
            lastLine = true;
        }
    }

    public static void StartTalking(bool jumping)
    {
        doneTalking = false;
        if(sentences.Count != 0)
        {
            CoroutineManager.Core.startCoroutine(WriteLine(sentences[0]));
        }
        else
        {
            lastLine = true;
        }

        // WriteLine reads shouldJump only after its first yield, so setting it after the coroutine
        // is started still applies to this line.
        shouldJump = jumping;
    }
    #endregion

    /// <summary>
    /// Makes the text, background and prompt transparent and empties whatever the static queue
    /// still holds. StopTalking sets lastLine, so the first Update runs the fade-out and
    /// DestroyLine, leaving doneTalking true.
    /// </summary>
    void Start()
    {
        subsTextObj.enabled = true;
        backgroundObj.enabled = true;

        subsTextObj.color = new Color32(255, 255, 255, 0);
        backgroundObj.color = new Color32(0, 0, 0, 0);
        spaceObj.color = new Color32(255, 255, 255, 0);

        lastLine = false;

        sentences.Clear();
        lastLine = true;
        StopTalking();
        currentSentenceIndex = 0;
    }

    void Update()
    {
        // changeSentenceOnce is cleared by WriteLine, so the light is switched out of idle and the
        // line is put on screen once per line, not every frame.
        if(startFadingIn && !changeSentenceOnce)
        {
            if (hopeLight != null)
            {
                hopeLight.GetComponent<MoveUpDown>().move = true;
                hopeLight.GetComponent<MoveUpDown>().idle = false;
            }
            subsTextObj.text = DialogChangeLanguage.Line(currentSentence);
            changeSentenceOnce = true;
        }

        // The prompt alpha eases toward 255 by a share of deltaTime*3 of the gap each frame; at 60
        // fps that closes about 5% per frame, approaching full without jumping.
        if (fadeInSpace)
        {
            spaceObj.color = Color.Lerp(spaceObj.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3f);
            if (!stopHopeLight)
            {
                if (hopeLight != null)
                {
                    hopeLight.GetComponent<MoveUpDown>().move = true;
                    hopeLight.GetComponent<MoveUpDown>().idle = true;
                }
                stopHopeLight = true;
            }
        }
        else
        {
            spaceObj.color = Color.Lerp(spaceObj.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3f);
        }

        // Sets the flags and clears lastLine in the same frame, so DestroyLine is started once per
        // ending.
        if (lastLine)
        {
            startFadingOut = true;
            startFadingIn = false;
            fadeInSpace = false;

            StartCoroutine(DestroyLine());

            lastLine = false;
        }
    }

    void FixedUpdate()
    {
        if (fadeInSpace)
        {
            spaceObj.color = Color.Lerp(spaceObj.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3f);

            // Two thresholds make the prompt pulse: at 1.2 or above it shrinks toward 0.8, and at
            // 1 or below it grows toward 1.3. Between them it keeps its last direction, and each
            // target lies past a threshold, so the threshold is always crossed.
            if(spaceObj.rectTransform.localScale.x >= 1.2f)
            {
                spaceIn = true;
                spaceOut = false;
            }
            else if(spaceObj.rectTransform.localScale.x <= 1f)
            {
                spaceIn = false;
                spaceOut = true;
            }

            if(spaceIn)
            {
                spaceObj.rectTransform.localScale = Vector3.SmoothDamp(spaceObj.rectTransform.localScale, new Vector3(0.8f, 0.8f, 0.8f), ref smoothDampVec, Time.deltaTime * 15f);
            }
            else if(spaceOut)
            {
                spaceObj.rectTransform.localScale = Vector3.SmoothDamp(spaceObj.rectTransform.localScale, new Vector3(1.3f, 1.3f, 1.3f), ref smoothDampVec, Time.deltaTime * 15f);
            }
        }
        else
        {
            spaceObj.color = Color.Lerp(spaceObj.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3f);
        }

        if (startFadingOut)
        {
            backgroundObj.color = Color.Lerp(backgroundObj.color, new Color32(0, 0, 0, 0), Time.deltaTime * 3f);
            subsTextObj.color = Color.Lerp(subsTextObj.color, new Color32(255, 255, 255, 0), Time.deltaTime * 3f);
        }

        if (startFadingIn)
        {
            // Fades the background to alpha 165 of 255, leaving the scene partly visible behind
            // the text.
            backgroundObj.color = Color.Lerp(backgroundObj.color, new Color32(0, 0, 0, 165), Time.deltaTime * 3f);
            subsTextObj.color = Color.Lerp(subsTextObj.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3f);
        }
    }

    /// <summary>
    /// Begins a line: blocks jumping for both player types, clears changeSentenceOnce so Update
    /// writes the text, and sets startFadingIn before ShowSpace starts, because ShowSpace checks
    /// it.
    /// </summary>
    static IEnumerator WriteLine(string sentence)
    {
        yield return 0.1f;
        PlayerBehaviour.canJump = shouldJump;
        PlayerBehaviourInterphaseI.canJump = false;
        doneTalking = false;
        changeSentenceOnce = false;
        stopHopeLight = false;
        currentSentence = sentence;

        startFadingIn = true;
        startFadingOut = false;

        CoroutineManager.Core.startCoroutine(ShowSpace());
    }

    static IEnumerator ShowSpace()
    {
        // If the dialog ended before this point, startFadingIn is false and the prompt stays
        // hidden.
        yield return 0.4f;
        if(startFadingIn)
        {
            fadeInSpace = true;
        }
    }

    public static IEnumerator NextLine()
    {
        yield return 0.1f;
        // Drops the line just shown, so StartTalking sees the next one at the front.
        sentences.RemoveAt(0);
        if (sentences.Count != 0)
        {
            currentSentenceIndex += 1;
        }
        StartTalking();
    }

    /// <summary>
    /// Undoes what the dialog set: it returns the light to idle, lets both player types jump again,
    /// clears the text, index and language lists, and sets doneTalking.
    /// </summary>
    IEnumerator DestroyLine()
    {
        yield return 0.5f;
        if (hopeLight != null)
        {
            hopeLight.GetComponent<MoveUpDown>().move = true;
            hopeLight.GetComponent<MoveUpDown>().idle = true;
        }
        PlayerBehaviour.canJump = true;
        PlayerBehaviourInterphaseI.canJump = true;
        doneTalking = true;
        subsTextObj.text = string.Empty;
        currentSentenceIndex = 0;
        DialogChangeLanguage.ClearAllLists();
    }

    /// <summary>
    /// Ends a dialog at once: empties the queue and sets lastLine, so the next Update fades out and
    /// runs DestroyLine.
    /// </summary>
    public static void StopTalking()
    {
        sentences.Clear();
        lastLine = true;
        currentSentenceIndex = 0;
        DialogChangeLanguage.ClearAllLists();
    }
}
