/*
 * Plays a falling-scene finale when the player enters the trigger. On entry it tweens the player's
 * velocity to zero over one second, freezes the fall through SetPlyFall.stop, starts particles and
 * a seven-line dialogue, and advances the canvas. Update watches CutsceneDialog.doneTalking to
 * start FinishUp, a timed chain that fades out the light, plays the final fall and loads the next
 * scene with a preset checkpoint. ValueCallback, BrightnessCallback and HopeMoveSpeedCallback are
 * iTween update targets that write each tweened value back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingFinalAnimations : MonoBehaviour {

    GameObject ply;
    Rigidbody2D plyRB;
    Vector2 plyVelocity;
    Vector2 actualVelocity;

    public ParticleSystem HopelightPowerParticles;
    public ParticleSystem HopelightPowerParticles2;
    public ParticleSystem PlayerPowerUpParticles;
    public GameObject hopelight;

    bool startedTalking;

    public GameObject trapDoor;

    public AudioSource startMusic;
    public AudioSource loopingPads;
    public AudioSource finalMusic;

    public GameObject hopeBody;

    bool changeOnce;

	void Start () {
		
	}
	
	void Update () {

        // startedTalking is cleared straight away so FinishUp starts only once.
        if(CutsceneDialog.doneTalking && startedTalking)
        {
            PlayerPowerUpParticles.Play();
            // Detached from its parent so the emitted effect no longer follows it.
            PlayerPowerUpParticles.transform.parent = null;
            StartCoroutine(FinishUp());

            startedTalking = false;
        }

        // When the opening track ends during the dialogue, it is faded out once; changeOnce is
        // never reset.
        if(!startMusic.isPlaying && !changeOnce && startedTalking)
        {
            StartCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", startMusic));
            
            changeOnce = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            ply = col.gameObject;
            plyRB = ply.GetComponent<Rigidbody2D>();

            plyVelocity = plyRB.GetComponent<Rigidbody2D>().velocity;
            actualVelocity = plyVelocity;

            // iTween interpolates the Vector2 from the current velocity to zero over 1 s and
            // passes each step to ValueCallback on this object, which writes it to the player's
            // body.
            iTween.ValueTo(col.gameObject, iTween.Hash("from", actualVelocity, "to", Vector2.zero, "time", 1f, "onupdate", "ValueCallback", "onupdatetarget", this.gameObject));

            ply.GetComponent<Animator>().SetFloat("animDirection", 1f);
            ply.GetComponent<Animator>().SetBool("timeSlowed", true);

            // A shared static flag that TimeSlowDown also sets. FinishUp never clears it, so the
            // fall stays frozen until the scene changes.
            SetPlyFall.stop = true;

            HopelightPowerParticles.Play();
            HopelightPowerParticles2.Play();

            TalkWithHope();
            CanvasesController.NextCanvas();
        }
    }

    void TalkWithHope()
    {
        CutsceneDialog.SetSubtitles("Hold on!");
        CutsceneDialog.SetSubtitles("I can't do this for much longer. He can't be destroyed, but you did slow him down.");
        CutsceneDialog.SetSubtitles("Elin, I'm afraid that... Look, you need to wake up.");
        CutsceneDialog.SetSubtitles("You need to remember how powerful you really are. Spread your wings and fly.");
        CutsceneDialog.SetSubtitles("I'm burning out, my time is coming to an end.");
        CutsceneDialog.SetSubtitles("Thank you so much for the fond memories. I will always remember you.");
        CutsceneDialog.SetSubtitles("Finish what we started, I believe in you. Goodbye old friend, it's been nice.");

        DialogChangeLanguage.Level2_HopeLightDeathTalk();

        CutsceneDialog.StartTalking();
        // Set after StartTalking so Update only starts watching doneTalking from this point.
        startedTalking = true;
    }

    public void ValueCallback(Vector2 velocity)
    {
        plyRB.velocity = velocity;
    }

    /// <summary>
    /// The timeline: 1.5 s after the dialogue ends the light dims; 2 s later it goes out and the
    /// player starts the final fall, moving 6 right and 0.2 down over 10 s; 5 s after that the
    /// scene changes, 8.5 s after the start of FinishUp.
    /// </summary>
    IEnumerator FinishUp()
    {
        yield return new WaitForSeconds(1.5f);
        
        hopeBody.GetComponent<Animator>().SetFloat("startDeath", 3);

        trapDoor.SetActive(true);

        WeakenHopelight();

        yield return new WaitForSeconds(2f);

        StartCoroutine(AudioAutoFade.FadeAudio(0.5f, "in", loopingPads));

        KillHopelight();
        
        ply.GetComponent<Animator>().SetBool("finalFallingAniimation", true);
        iTween.MoveBy(ply, new Vector3(6f, -0.2f, 0f), 10f);

        yield return new WaitForSeconds(5f);

        // Clears the checkpoints and stores a fixed position before loading the next build index.
        CheckpointsGeneral.ClearCheckPoints();

        Checkpoint.SetPositionInPrefs(-2.823206f, -1.402618f, 0f);
        LevelLoader.Load(Application.loadedLevel + 1);
    }

    void WeakenHopelight()
    {
        // Dims the flare to 0.08 and raises the bobbing speed to 50, both over 1 s.
        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<LensFlare>().brightness, "to", 0.08f, "time", 1f, "onupdate", "BrightnessCallback", "onupdatetarget", this.gameObject));
        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<MoveUpDown>().speed, "to", 50f, "time", 1f, "onupdate", "HopeMoveSpeedCallback", "onupdatetarget", this.gameObject));
    }

    void KillHopelight()
    {
        // Takes both the brightness and the speed to 0 over 1 s.
        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<LensFlare>().brightness, "to",0, "time", 1f, "onupdate", "BrightnessCallback", "onupdatetarget", this.gameObject));
        iTween.ValueTo(hopelight, iTween.Hash("from", hopelight.GetComponent<MoveUpDown>().speed, "to", 0, "time", 1f, "onupdate", "HopeMoveSpeedCallback", "onupdatetarget", this.gameObject));

        hopeBody.GetComponent<Animator>().SetFloat("startDeath", 3);
    }

    public void BrightnessCallback(float amount)
    {
        hopelight.GetComponent<LensFlare>().brightness = amount;
    }

    public void HopeMoveSpeedCallback(float amount)
    {
        hopelight.GetComponent<MoveUpDown>().speed = amount;
    }
}
