/*
 * Runs a one-time earthquake when the player enters this trigger. Each frame it shakes the camera
 * around the player by a decaying shake amount and fades the quake sound in. Once the quake has
 * run releaseRockTime seconds, it drops the five rocks when releaseRocks is set. Two seconds later
 * the main rock falls, and its DeathTouch is turned off 6 s after that. The sound fades out when
 * the shake nearly dies, and saved PlayerPrefs flags disable everything if the rocks already fell.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/IndianaJones")]
public class IndianaJones : MonoBehaviour {

    public bool releaseRocks;

    public GameObject IndianaRock;
	bool triggered;
	public GameObject camera;
	bool startEartquake;
	public float shakeAmount;
	public float decreaseFactor;
	/// <summary>
	/// The starting shake strength, spent at decreaseFactor per second. For example, 1 with a
	/// decreaseFactor of 0.5 lasts about 2 s.
	/// </summary>
	public float shake;

    public ParticleSystem earthquakeParticles;


    //AUDIO
    public AudioSource earthquakeAudio;
    bool earthquakeStartedAudio;
    bool fadeOutCoroutineEQ;
    bool fadeInCoroutineEQ;
    //AUDIO

    //ROCK RELEASE STUFF

    public GameObject player;

    public GameObject theRockOfNotDeath;
    public GameObject theRockOfNotDeath2;
    public GameObject theRockOfNotDeath3;
    public GameObject theRockOfNotDeath4;
    public GameObject theRockOfNotDeath5;


    /// <summary>
    /// Seconds since the trigger, compared with releaseRockTime inside StartEartquake.
    /// </summary>
    private float earthquakeTimer;
    public float releaseRockTime;
    private float IndianaRockTimer;

    public float fadeInSound;
    public float fadeOutSound;

    // Use this for initialization
    void Start()
    {
		triggered = false;
        earthquakeStartedAudio = false;
        fadeOutCoroutineEQ = false;
        fadeInCoroutineEQ = false;

        //preveri če so sploh že padli ti kamni
        if (PlayerPrefs.GetFloat("RocksFallenAlready") == 1 || PlayerPrefs.GetFloat("FallenOnlyBigRock") == 1){
            // GetFloat returns 0 for a missing key, so on a fresh save neither flag is 1 and the
            // quake stays armed.
            this.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {


        if (triggered) {
			StartEartquake ();
            earthquakeTimer += Time.deltaTime;
            if (!earthquakeStartedAudio)
            {
                earthquakeAudio.Play();

                // A once-only guard for the fade-in; earthquakeStartedAudio already limits this
                // block to one pass.
                if (!fadeInCoroutineEQ)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(fadeInSound, "in", earthquakeAudio));
                    fadeInCoroutineEQ = true;
                }

                earthquakeStartedAudio = true;
            }

        }

        // Once the triggered quake's shake falls below 0.025, the sound fades out, once.
        if (triggered && shake < .025f && !fadeOutCoroutineEQ)
        {
            StartCoroutine(AudioAutoFade.FadeAudio(fadeOutSound, "out", earthquakeAudio));
            fadeOutCoroutineEQ = true;
        }

    }

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player" && !triggered) {
            triggered = true;
            // Also switches on the player's own AudioSource when the quake starts.
            col.GetComponent<AudioSource>().enabled = true;
		}

    }



    //TRESENJE KAMERE!!!
    void StartEartquake() {
        // With shake at or below 0 nothing moves and the rock release is never reached. The rocks
        // fall only if the timer passes releaseRockTime while shake is still positive.
        if (shake > 0)
        {
            camera.transform.localPosition = player.transform.position + Random.insideUnitSphere * shake;
            // Keeps the camera at z -10 whatever z the sphere offset produced.
            camera.transform.localPosition = new Vector3(camera.transform.localPosition.x, camera.transform.localPosition.y, -10);
            shake -= Time.deltaTime * decreaseFactor;

            if (earthquakeTimer >= releaseRockTime)
            {
                if (releaseRocks)
                {
                    theRockOfNotDeath.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath2.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath3.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath4.GetComponent<Rigidbody2D>().isKinematic = false;
                    theRockOfNotDeath5.GetComponent<Rigidbody2D>().isKinematic = false;
                }

                StartCoroutine(IndianaRockEnable());
            }

        } else {
            shake = 0f;
        }
    }

    private IEnumerator IndianaRockEnable()
    {
        yield return new WaitForSeconds(2);
        // The main rock becomes dynamic 2 s after the release point.
        IndianaRock.GetComponent<Rigidbody2D>().isKinematic = false;
        StartCoroutine(IndianaRockDeathTouchOff());
    }

    private IEnumerator IndianaRockDeathTouchOff()
    {
        // Six seconds after the main rock starts falling, its DeathTouch is turned off and flagged
        // disabled.
        yield return new WaitForSeconds(6);
        IndianaRock.GetComponent<DeathTouch>().enabled = false;       
        IndianaRock.GetComponent<DeathTouch>().disabled = true;
    }
}
