/*
 * Drives the guiding light, which is only active in scene build index 3. IntroBehaviour sets the
 * static appear flag. Appear then slides the body in, fades in the voice, lights the lens flare
 * and starts the first subtitles, and Update shows the tutorial once that dialog is done. A player
 * touch while the flare is lit starts the first move toward finalDestination and spawns
 * finalCollider once. When FinalCollider.hopeProceed is set and dialog is done, the light sinks,
 * fades its voice below y −5.5 and destroys itself below −10.5. Start and OnDestroy reset the
 * shared CutsceneDialog and FinalCollider flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/HopeLightBehaviour")]
public class HopeLightBehaviour : MonoBehaviour
{
    private LensFlare lens;
    public Animator plyAnim;
    public Rigidbody2D plyRB;

    bool moveFirstTime;
    bool moveSecondTime;
    bool moveThirdTime;

    Vector3 finalDestination;
    Vector3 velocity = Vector3.zero;

    bool touchColDelay;

    public GameObject finalCollider;
    bool instantianteOnce;

    bool appearOnce;

    public static bool appear;

    MoveUpDown mup;

    bool callTalkingOnce;

    bool startedTalking;

    AudioSource hopeVoice;

    bool waitForDoneTalking;
    public TutorialEventManager tutorial;

    void Start()
    {
        // In any other scene the component disables itself, but the rest of Start still runs, so
        // the flare, position and shared static flags are reset there too.
        if (Application.loadedLevel != 3)
        {
            GetComponent<HopeLightBehaviour>().enabled = false;
        }
        else
        {
            // The body stays hidden until Appear turns it on.
            hopelightBody.SetActive(false);
        }

        lens = GetComponent<LensFlare>();
        lens.enabled = false;

        // The first move starts from OnTriggerStay2D and ends when the sink sets moveSecondTime.
        moveFirstTime = moveSecondTime = moveThirdTime = false;

        // Fixed start point; Appear eases the body in from 4 units to the right of it.
        transform.position = new Vector3(.5f, -2.6f, transform.position.z);

        // Starts true so the first contact counts; OnTriggerStay2D clears it and DelayCol restores
        // it 1.1 s later.
        touchColDelay = true;

        finalDestination = new Vector3(-0.94f, -1.7f, transform.position.z);
        instantianteOnce = false;

        appearOnce = false;

        mup = GetComponent<MoveUpDown>();

        hopeVoice = GetComponent<AudioSource>();

        CutsceneDialog.StopTalking();
        FinalCollider.hopeProceed = false;

        appearOnce = false;
    }

    void Update()
    {
        // Polled each frame: once the first dialog finishes, the tutorial is shown and polling
        // stops.
        if (waitForDoneTalking) {
            if(CutsceneDialog.doneTalking) {
                tutorial.showTutorial = true;
                waitForDoneTalking = false;
            }
        }

        // appear is static and stays true for several seconds, so appearOnce keeps Appear from
        // starting on every frame.
        if (appear && !appearOnce) {
            StartCoroutine(Appear());
            appearOnce = true;
        }

        if (transform.position.y <= -5.5f) {
            hopeVoice.volume = Mathf.Lerp(hopeVoice.volume, 0, Time.deltaTime * 2);
        }

        if (transform.position.y <= -10.5f) {
            Destroy(gameObject);
        }
    }

    void FixedUpdate()
    {
        // First move: needs a prior player touch and finished dialog. The smooth time of
        // Time.deltaTime*50 in FixedUpdate is 1 s at a 0.02 s step.
        if (moveFirstTime && !moveSecondTime && !moveThirdTime && CutsceneDialog.doneTalking) {
            transform.position = Vector3.SmoothDamp(transform.position, finalDestination, ref velocity, Time.deltaTime * 50);

            if (!instantianteOnce)
            {
                // Spawned at a fixed world point; instantianteOnce guards it across FixedUpdate
                // ticks.
                Instantiate(finalCollider, new Vector3(-1.45f, -2.3f, 0), Quaternion.identity);

                instantianteOnce = true;
            }
        }

        // Setting moveSecondTime shuts off the first-move branch, so only one SmoothDamp uses
        // velocity. The target y of −15 passes both Update thresholds, and the smooth time is 1.3
        // s at a 0.02 s step.
        if (FinalCollider.hopeProceed && CutsceneDialog.doneTalking) {
            moveSecondTime = true;
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(-0.85f, -15f, 0), ref velocity, Time.deltaTime * 65);
        }
    }

    IEnumerator DelayCol()
    {
        yield return new WaitForSeconds(1.1f);
        touchColDelay = true;
    }

    public GameObject hopelightBody;

    /// <summary>
    /// Timeline: after 2 s the body appears and eases in over 3 s while the voice fades in. 2 s
    /// later the flare lights, which also arms the touch trigger, and the player is told to get up.
    /// Subtitles follow 0.1 s after that.
    /// </summary>
    public IEnumerator Appear()
    {
        yield return new WaitForSeconds(2f);

        hopelightBody.SetActive(true);

        Vector3 pos = this.transform.position + new Vector3(4, 0, 0);

        iTween.MoveFrom(hopelightBody, iTween.Hash("position", pos, "time", 3f, "easetype", iTween.EaseType.easeInOutQuad));

        StartCoroutine(AudioAutoFade.FadeAudio(.5f, "in", hopeVoice));

        yield return new WaitForSeconds(2f);
        lens.enabled = true;

        Mobile_PlayerBehaviourInterphase.getUp = true;

        StartCoroutine(ShowFirstSubs());
    }

    IEnumerator ShowFirstSubs()
    {
        yield return new WaitForSeconds(.1f);
        startedTalking = true;
        CutsceneDialog.SetSubtitles("Quick! Catch me!");
        CutsceneDialog.SetSubtitles("We need to save someone...");
        DialogChangeLanguage.Interphase_HopeLightTalk1();
        CutsceneDialog.StartTalking();

        // Arms the Update polling that shows the tutorial.
        waitForDoneTalking = true;
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // lens.enabled means Appear has passed its second wait, so the light cannot be caught
        // while it is still sliding in.
        if (col.tag == "Player" && !moveFirstTime && !moveSecondTime && !moveThirdTime && lens.enabled && touchColDelay)
        {
            moveFirstTime = true;
            touchColDelay = false;
            StartCoroutine(DelayCol());
            startedTalking = false;
        }
    }

    void OnDestroy()
    {
        // Clears the static flags so a destroyed light leaves none of them set for the next load.
        CutsceneDialog.StopTalking();
        FinalCollider.hopeProceed = false;
    }
}
