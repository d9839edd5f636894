/*
 * Runs the cutscene before the boss. On the first player entry it freezes the player, plays a
 * HopeLight line, and keeps the switch locked until 0.9 s after the dialogue ends. Activating the
 * switch slides the friend cage and drops the hope cage in two tweens chained by iTween oncomplete
 * callbacks, moving the hope light along with it. It also fades in the pre-boss audio and finally
 * returns control to the player in ContinueChase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IntroToBoss_CaptureHopelight : MonoBehaviour
{
    public GameObject friendCage;
    public GameObject hopeCage;
    public GameObject hopeLight;

    bool startedTalking;
    bool setUpOnce;
    bool tweenOnce;

    public SwitchActivator swa;

    bool triggeredAlready;

    public AudioSource preBossAudio;

    void Start()
    {
        swa.canUseSwitch = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && !triggeredAlready)
        {
            PlayerBehaviour.notMovingButAnimating = true;
            PlayerBehaviour.canPlyMove = false;

            // Zeroing only the horizontal velocity stops the player at once while gravity keeps
            // acting.
            col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, col.gameObject.GetComponent<Rigidbody2D>().velocity.y);

            DialogChangeLanguage.Level2_HopeLightTalk2BeforeBoss();
            CutsceneDialog.SetSubtitles("There he is! But how can we put him down?");
            HopeLightAppear.hopeLightShowUp = true;
            CutsceneDialog.StartTalking();
            startedTalking = true;
            triggeredAlready = true;
        }
    }

    void Update()
    {
        if(startedTalking && CutsceneDialog.doneTalking && !setUpOnce)
        {
            StartCoroutine(CanUseSwitch());
            setUpOnce = true;
            // setUpOnce makes the switch coroutine and the list clearing run only once after the
            // dialogue.
            DialogChangeLanguage.ClearAllLists();
        }

        if(swa.activated && !tweenOnce)
        {
            iTween.MoveBy(friendCage, iTween.Hash("x", 35, "time", 25, "easetype", iTween.EaseType.easeInOutQuad));
            // iTween calls ContinueMoving and ContinueChase by name on this object, so renaming
            // either one breaks the chain.
            iTween.MoveBy(hopeCage, iTween.Hash("y", -4, "time", 0.5f, "easetype", iTween.EaseType.linear, 
                "oncomplete", "ContinueMoving", "oncompletetarget", gameObject));

            tweenOnce = true;
            hopeLight.GetComponent<HopeLightAppear>().enabled = false;

            StartCoroutine(AudioAutoFade.FadeAudio(1, "in", preBossAudio));
        }
    }

    void ContinueMoving()
    {
        iTween.MoveBy(hopeCage, iTween.Hash("y", -1.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveBy(hopeLight, iTween.Hash("y", -1.7f, "time", 0.5f, "easetype", iTween.EaseType.linear,
            "oncomplete", "ContinueChase", "oncompletetarget", gameObject));
    }

    void ContinueChase()
    {
        PlayerBehaviour.canPlyMove = true;
        PlayerBehaviour.notMovingButAnimating = false;
    }

    IEnumerator CanUseSwitch()
    {
        yield return new WaitForSeconds(0.9f);
        swa.canUseSwitch = true;
    }
}
