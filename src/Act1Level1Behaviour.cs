/*
 * Plays the level's opening cutscene until a saved PlayerPrefs flag marks it as seen; otherwise it
 * enables HopeLightAppear and deactivates itself at once. When the intro plays, Start freezes the
 * player, pins the camera and parks the player on the hope light. Update then spawns the trap door
 * and begins a chain of timed coroutines (PushPlayerAndLight, PlayerJumpOut, ExtraJump,
 * StartConversation, StartPlaying, Deatcivate). Each coroutine waits a fixed delay and sets a flag
 * that Update or FixedUpdate acts on. Control passes through static fields on PlayerBehaviour,
 * CameraFollowPlayer and CutsceneDialog, and the chain ends by deactivating this GameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/ACT I/Level 1/Environment/Act1Level1Behaviour")]
public class Act1Level1Behaviour : MonoBehaviour 
{
    public GameObject trapDoor;
    public GameObject player;
    public GameObject hopeLight;
    public GameObject introGround;

    public bool playIntro;
    private bool playIntroOnce;

    private LensFlare lens;

    private bool hopeLightJumpOut;

    private Vector3 hopeLightEndPos;
    private bool playerAddForceOnce;

    private Vector3 smoothDampVel;

    private bool hopeRunAway;

    private bool letMeMoveNow;

    private bool startedTalking;

    private bool addForceToPlayer;

    public AudioSource introMusic;
    public AudioSource hopeVoice;
    public AudioSource pticice;
	#region Unity Functions

    void Start () 
    {
        lens = hopeLight.GetComponent<LensFlare>();

        // DisableIntroAnimation writes 1 to this key when the player passes its trigger; any other
        // stored value, including the 0 returned for a missing key, plays the intro.
        if (PlayerPrefs.GetFloat("NePustajIskakanjeVise") == 1)
        {
            playIntro = false;
        }
        else
        {
            playIntro = true;
        }

        // The current build index is saved under levelToLoad on every start, whether or not the
        // intro plays.
        PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);

        if (playIntro)
        {
            StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", hopeVoice));
            StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", pticice));

            hopeLight.GetComponent<HopeLightAppear>().enabled = false;
            Camera.main.transform.position = new Vector3(0, 1.5f, -10);

            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;
            CameraFollowPlayer.followPlayerStatic = false;

            lens.enabled = false;

            // Target for the light's rise: 3.5 units above where it starts, at x = -0.3. For
            // example, a light at y = 1 rises toward y = 4.5.
            hopeLightEndPos = new Vector3(-0.3f, hopeLight.transform.position.y + 3.5f, hopeLight.transform.position.z);

            // Kinematic so physics leaves the player parked on the light; PlayerJumpOut switches
            // physics back on.
            player.GetComponent<Rigidbody2D>().isKinematic = true;
            player.transform.position = hopeLight.transform.position;

            // The ground collider stays off until ExtraJump re-enables it, after the player has
            // been thrown out.
            introGround.GetComponent<EdgeCollider2D>().enabled = false;

            CheckpointsGeneral.ClearCheckPoints();
        }
        else
        {
            hopeLight.GetComponent<HopeLightAppear>().enabled = true;
            // Deactivating the GameObject stops Update, FixedUpdate and the rest of the intro.
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (startedTalking)
        {
            // This check repeats every frame until Deatcivate deactivates the object, so
            // StartPlaying is started again on each of those frames.
            if (CutsceneDialog.doneTalking)
            {
                StartCoroutine(StartPlaying());
            }
            else
            {
                // Keeps the light and the camera under the cutscene's control while the dialog is
                // still running.
                hopeLight.GetComponent<HopeLightAppear>().enabled = false;
                CameraFollowPlayer.followPlayerStatic = false;
            }
        }

        // The movement locks are reapplied every frame until ExtraJump sets letMeMoveNow, so other
        // writers to these statics are overridden during the intro.
        if (!letMeMoveNow)
        {
            PlayerBehaviour.canPlyMove = false;
            PlayerBehaviour.notMovingButAnimating = true;
            CameraFollowPlayer.followPlayerStatic = false;
        }
        else
        {
            PlayerBehaviour.canPlyMove = true;
            PlayerBehaviour.notMovingButAnimating = false;
        }

        // While following is off, the camera is held at the same fixed point that Start set.
        if (!CameraFollowPlayer.followPlayerStatic)
        {
            Camera.main.transform.position = new Vector3(0, 1.5f, -10);
        }

        // playIntroOnce makes the trap door spawn and the coroutine chain start only on the first
        // Update.
        if (playIntro && !playIntroOnce)
        {
            Instantiate(trapDoor, new Vector3(2.8f, 3.5f, trapDoor.transform.position.z), Quaternion.identity);
            StartCoroutine(PushPlayerAndLight());

            playIntroOnce = true;
        }

        // playerAddForceOnce ensures PlayerJumpOut is started only once after the light begins to
        // rise.
        if (hopeLightJumpOut && !playerAddForceOnce)
        {
            StartCoroutine(PlayerJumpOut());

            playerAddForceOnce = true;
        }
    }

    void FixedUpdate()
    {
        if (hopeLightJumpOut)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the smooth time
            // here is 0.02 × 50 = 1 s.
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, hopeLightEndPos, ref smoothDampVel, Time.deltaTime * 50f);
        }

        // This check runs whether or not the rise has started. Once the light is within 1 unit of
        // the end height (y ≥ 2.5 when the end is 3.5), it also eases toward x = 4.5, sharing
        // smoothDampVel with the rise.
        if (hopeLight.transform.position.y >= hopeLightEndPos.y - 1f)
        {
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, new Vector3(4.5f, hopeLight.transform.position.y, hopeLight.transform.position.z), ref smoothDampVel, Time.deltaTime * 50f);
        }

        if (hopeRunAway)
        {
            // Smooth time is 190 × 0.02 = 3.8 s at a 0.02 s step, toward x = 180, which carries
            // the light far off to the right.
            hopeLight.transform.position = Vector3.SmoothDamp(hopeLight.transform.position, new Vector3(180f, hopeLight.transform.position.y, hopeLight.transform.position.z), ref smoothDampVel, Time.deltaTime * 190f);
        }

        // Is here because now I'm fucking the player physics
        if (addForceToPlayer)
        {
            player.GetComponent<Rigidbody2D>().AddForce(new Vector2(2.5f, 0.3f), ForceMode2D.Impulse);
            // The flag is cleared in the same step, so the impulse is applied once, after
            // PlayerJumpOut has made the body non-kinematic.
            addForceToPlayer = false;
        }
    }

    #endregion

    #region Personal Functions

    /// <summary>
    /// The trap door spawns at 0 s; at 1.6 s the lens flare turns on and the light starts rising.
    /// </summary>
    private IEnumerator PushPlayerAndLight()
    {
        yield return new WaitForSeconds(1.6f);

        lens.enabled = true;

        hopeLightJumpOut = true;
    }

    /// <summary>
    /// At 1.6 + 2.3 = 3.9 s physics returns to the player, and the impulse is queued for the next
    /// FixedUpdate.
    /// </summary>
    private IEnumerator PlayerJumpOut()
    {
        yield return new WaitForSeconds(2.3f);

        player.GetComponent<Rigidbody2D>().isKinematic = false;
        addForceToPlayer = true;

        StartCoroutine(ExtraJump());
    }

    /// <summary>
    /// About 1 s after the throw, the player may move and the intro ground becomes solid again so
    /// the player can land.
    /// </summary>
    private IEnumerator ExtraJump()
    {
        yield return new WaitForSeconds(1);

        letMeMoveNow = true;
        introGround.GetComponent<EdgeCollider2D>().enabled = true;

        PlayerBehaviour.canPlyMove = true;
        PlayerBehaviour.notMovingButAnimating = false;

        StartCoroutine(StartConversation());
    }

    private IEnumerator StartConversation()
    {
        yield return new WaitForSeconds(1);

        // All three lines are queued before the DialogChangeLanguage call and StartTalking.
        // startedTalking then lets Update watch CutsceneDialog.doneTalking.
        CutsceneDialog.SetSubtitles("You must be wondering who needs your help...");
        CutsceneDialog.SetSubtitles("...but I think you know who it is.");
        CutsceneDialog.SetSubtitles("Just follow me, I'll take you there.");
        DialogChangeLanguage.Level1_HopeLightTalk1();

        CutsceneDialog.StartTalking(true);
        startedTalking = true;
    }

    /// <summary>
    /// The 0.1 s wait comes before the light runs off toward x = 180 in FixedUpdate.
    /// </summary>
    private IEnumerator StartPlaying()
    {
        yield return new WaitForSeconds(0.1f);

        hopeRunAway = true;
        StartCoroutine(Deatcivate());
    }

    /// <summary>
    /// About 1.5 s after the light starts running, normal play resumes: HopeLightAppear turns on
    /// and the camera follows the player again.
    /// </summary>
    private IEnumerator Deatcivate()
    {
        yield return new WaitForSeconds(1.5f);

        hopeLight.GetComponent<HopeLightAppear>().enabled = true;

        CameraFollowPlayer.followPlayerStatic = true;

        // The fades run on CoroutineManager.Core because deactivating this GameObject two lines
        // later stops any coroutine started on this MonoBehaviour.
        CoroutineManager.Core.StartCoroutine(AudioAutoFade.FadeAudio(1f, "in", introMusic));
        CoroutineManager.Core.StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", hopeVoice));

        gameObject.SetActive(false);
    }

	#endregion
}
