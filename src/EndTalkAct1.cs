/*
 * Runs the closing conversation of the act. The player's first entry into the trigger freezes them
 * and brings in the hope light. It then passes nine subtitle lines to CutsceneDialog and starts
 * the dialog. Update polls until the dialog reports doneTalking, then resets the player's animator
 * flags and restores movement at moveSpeed 80 with gliding off. Finally it starts the exit chain,
 * which hides the light, sets wingsTornOff, shows the new objective and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;
using UnityEngine.SceneManagement;

public class EndTalkAct1 : MonoBehaviour {

    bool once = true;
    public GameObject ply;
    public Animator plyAnim;
    bool startedTalking;
    bool endOnce;
    public AudioSource rainSong;
    bool volumeUp;

    /// <summary>
    /// Static so other scripts can read whether the wings are gone. It is set in HopeRunAway and
    /// never cleared here.
    /// </summary>
    public static bool wingsTornOff;
	
	// Update is called once per frame
	void Update () {

        // startedTalking makes Update ignore CutsceneDialog.doneTalking until this object's own
        // dialog has been started. endOnce makes the release run a single time.
        if (startedTalking && CutsceneDialog.doneTalking && !endOnce) {
            PlayerBehaviour.canPlyMove = true;
            // Undoes the kinematic freeze from OnTriggerEnter2D, so physics moves the player
            // again.
            ply.GetComponent<Rigidbody2D>().isKinematic = false;
            plyAnim.SetBool("progleda", false);
            plyAnim.SetBool("lookUp", false);
            plyAnim.SetBool("thrown", false);
            plyAnim.SetBool("groundImpact", false);
            plyAnim.SetBool("grabbed", false);
            plyAnim.SetBool("podigneGore", false);
            plyAnim.SetBool("returnToNormalState", true);
            ply.GetComponent<PlayerBehaviour>().moveSpeed = 80f;
            PlayerBehaviour.canGlide = false;

            StartCoroutine(HopeRunAway());

            endOnce = true;
        }
	}

    void OnTriggerEnter2D(Collider2D col){
        if (col.tag == "Player" && once) {
            PlayerBehaviour.canPlyMove = false;
            ply.GetComponent<Rigidbody2D>().isKinematic = true;
            StartCoroutine(HopeLightComeIn());
            once = false;
            // Disabling the collider, together with once, keeps later trigger events from
            // restarting the sequence.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    IEnumerator HopeLightComeIn() {
        yield return new WaitForSeconds(.5f);
        HopeLightAppear.hopeLightShowUp = true;
        StartCoroutine(HopeMonolog());
    }

    IEnumerator HopeMonolog() {
        // Together with the 0.5 s delay before it, this starts the monolog 3 s after the player
        // enters.
        yield return new WaitForSeconds(2.5f);
        CutsceneDialog.SetSubtitles("Oh, honey, I never meant to leave you to him without warning...");
        CutsceneDialog.SetSubtitles("That was the dark entity of this world. He takes what we hold closest to our hearts");
        CutsceneDialog.SetSubtitles("Oh, he took your wings?! But...");
        CutsceneDialog.SetSubtitles("But you can't save your friend without wings!");
        CutsceneDialog.SetSubtitles("...");
        CutsceneDialog.SetSubtitles("Wait! I gifted you those wings that he took. You can still awaken your own...");
        CutsceneDialog.SetSubtitles("...but that's nearly impossible in such a short time.");
        CutsceneDialog.SetSubtitles("The key to finding them is inside this world, I hope you'll make it in time.");
        CutsceneDialog.SetSubtitles("Now cheer up! And go find your wings! Save your friend!");
        // The subtitle lines are passed in order before StartTalking is called and before
        // startedTalking lets Update poll.
        DialogChangeLanguage.Level1_HopeLightLastTalk();
        CutsceneDialog.StartTalking();
        startedTalking = true;
    }

    IEnumerator HopeRunAway() {
        yield return new WaitForSeconds(.4f);
        HopeLightAppear.hopeLightShowUp = false;
        volumeUp = true;
        PlayerBehaviour.canGlide = false;
        wingsTornOff = true;
        plyAnim.SetBool("returnToNormalState", true);
        NewObjective.ShowNewObjective("Find your wings!");
        StartCoroutine(DestroySelf());
    }

    IEnumerator DestroySelf() {
        // The whole exit takes 0.4 s plus 1.5 s after the dialog ends; destroying the object then
        // stops all of this component's work.
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
