/*
 * Drives a hot-air balloon the player can board. In Start the balloon either stays tied or, when
 * the BalloonListensCheckpoints preference is 1, moves to the saved checkpoint and boards the
 * player at once. Input comes through static button events subscribed in OnEnable: the action
 * button boards, holding it for 0.8 seconds while driving gets off, and the jump button sets the
 * vertical axis and burner size. Update handles death and the target tilt, and FixedUpdate turns
 * the axes into Rigidbody2D velocity. The static canMove gate freezes the balloon, and
 * EnableDriving sets it true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GAF.Objects;

public class AirBalloonControls : MonoBehaviour {

    public float moveSpeed;
    private Vector3 smoothDampVelocity = Vector3.zero;

    public GameObject ply;
    private Rigidbody2D rb;
    /// <summary>
    /// Static, so other scripts can read it. OnEnable resets it to zero, and while driving
    /// FixedUpdate refills it each physics step from Mobile_AxisController.xAxis.
    /// </summary>
    public static float horizontalAxis;
    private float verticalAxis;

    public bool driving;
    public bool inRangeForUse;
    public GameObject useIcon;
    /// <summary>
    /// The scale the use icon grows back to when the player enters the trigger; Start captures it
    /// before shrinking the icon to zero.
    /// </summary>
    public Vector3 useIconOriginalSize;

    private Vector3 rotation;
    public GameObject fire;
    public GameObject balloon;
    private Rigidbody2D balloonRB;
    public GameObject basket;

    private bool dead;
    private GAF.Core.GAFBakedMovieClip animation;
    
    private bool listensCheckpoints;

    private float speedUp;
    private bool firstTime;

    public AudioSource destroyBalloon;

    private bool allowControls;

    /// <summary>
    /// Seconds the action button has been held while driving; reaching 0.8 gets the player off.
    /// </summary>
    public float pressedTimer;
    bool released;

    /// <summary>
    /// While false, Update makes the body kinematic and FixedUpdate zeroes its velocity every
    /// frame.
    /// </summary>
    public static bool canMove;
    
    void Start ()
    {
        pressedTimer = 0f;
        rb = GetComponent<Rigidbody2D>();
        balloonRB = balloon.GetComponent<Rigidbody2D>();
        // Takes the first child as the use icon, replacing any value assigned in the Inspector.
        useIcon = transform.GetChild(0).gameObject;

        useIconOriginalSize = useIcon.transform.localScale;
        useIcon.transform.localScale = new Vector3(0, 0, 0);

        animation = basket.GetComponent<GAF.Core.GAFBakedMovieClip>();

        // Kinematic so physics doesn't move the parked balloon until EnableDriving turns this off.
        rb.isKinematic = true;

        if(PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 1)
        {
            // Check first if the player opened Air balloon without bumping into checkpoints
            tied = true;
            listensCheckpoints = false;
        }
        else
        {
            // if it did, reposition the balloon to the latest position and turn it on
            transform.position = CheckpointsGeneral.GetPositionFromPrefs() + new Vector3(0.015f, 0.1f, 0f);
            listensCheckpoints = true;
            tied = false;
            rb.gravityScale = 1f;
            rb.isKinematic = true;
            EnableDriving();
            inRangeForUse = false;
            firstTime = true;
        }
    }

    void OnEnable()
    {
        horizontalAxis = 0f;
        // OnDisable removes these handlers, so a disabled balloon stops reacting to the shared
        // static events.
        Button_Action.ActionButtonPressed += BalloonAction;
        Button_Action.ActionButtonReleased += BalloonRelease;
        Mobile_JumpInput.JumpButtonPressed += UpPressed;
        Mobile_JumpInput.JumpButtonReleased += UpReleased;
    }

    void OnDisable()
    {
        Button_Action.ActionButtonPressed -= BalloonAction;
        Button_Action.ActionButtonReleased -= BalloonRelease;
        Mobile_JumpInput.JumpButtonPressed -= UpPressed;
        Mobile_JumpInput.JumpButtonReleased -= UpReleased;
    }

    /// <summary>
    /// Only Start's checkpoint branch clears this. While it is true, pressing action in range does
    /// not board, and the balloon gets no drift velocity unless allowControls is set.
    /// </summary>
    public bool tied = true;

    /// <summary>
    /// Sets released so a running BalloonDisable loop stops. It also gets off if the hold timer had
    /// already reached 0.8 s.
    /// </summary>
    void BalloonRelease()
    {
        released = true;
        if(pressedTimer >= 0.8f)
        {
            if(driving)
            {
                DisableDriving();
            }
        }
        pressedTimer = 0f;
    }

    /// <summary>
    /// When not driving, this boards if the player is in range and the balloon is untied. When
    /// driving, it starts BalloonDisable to time the hold.
    /// </summary>
    void BalloonAction()
    {
        released = false;
        if(!driving)
        {
            if(listensCheckpoints && !firstTime)
            {
                rb.gravityScale = 1f;
                EnableDriving();
                firstTime = true;
            }
            if(inRangeForUse)
            {
                if(!tied && !driving)
                {
                    EnableDriving();
                    inRangeForUse = false;
                }
            }
        }
        else 
        {
            StartCoroutine(BalloonDisable());
        }
    }

    /// <summary>
    /// Adds the frame time each pass until the button is released (cancel) or 0.8 s pass (get off).
    /// For example, with 1/60 s frames that takes about 48 passes.
    /// </summary>
    IEnumerator BalloonDisable()
    {
        pressedTimer = 0f;
        while(true)
        {
            if(released)
            {
                pressedTimer = 0f;
                released = false;
                break;
            }
            pressedTimer += Time.deltaTime;

            if(pressedTimer >= 0.8f)
            {
                if(driving)
                {
                    DisableDriving();
                }
                pressedTimer = 0f;
                break;
            }
            yield return new WaitForSeconds(Time.deltaTime);
        } 
    }

    void UpPressed()
    {
        if(driving && !dead)
        {
            // Full upward thrust with a large flame; releasing the button sets a slow sink
            // instead.
            verticalAxis = 1f;
            fire.GetComponent<ParticleSystem>().startSize = 1.51f;
            fire.GetComponent<ParticleSystem>().Clear();
            fire.GetComponent<ParticleSystem>().Play();
        }
    }

    void UpReleased()
    {
        if(driving && !dead)
        {
            // -0.5 gives a gentle sink. Clear then Play restart the burner so the new size shows
            // at once.
            verticalAxis = -0.5f;
            fire.GetComponent<ParticleSystem>().startSize = 0.55f;
            fire.GetComponent<ParticleSystem>().Clear();
            fire.GetComponent<ParticleSystem>().Play();
        }
    }
    
    void Update ()
    {
        if(!canMove)
        {
            rb.isKinematic = true;
            return;
        }

        AxisControl();
        UseControl();

        if(driving)
        {
            // Tilt target in degrees: full input of ±1 leans the basket 10 degrees, and
            // FixedUpdate lerps toward it.
            rotation = new Vector3(0f, 0f, horizontalAxis * 10f);
        }
        else
        {
            rotation = new Vector3(0, 0, 0);
        }

        // The local dead flag makes the death sequence run only once, even though
        // PlayerBehaviour.dead stays true.
        if(PlayerBehaviour.dead && !dead)
        {
            DisableDriving();
            Die();
        }
    }

    void FixedUpdate()
    {
        if(!canMove)
        {
            rb.velocity = Vector2.zero;
            return;
        }
        if(dead)
        {
            // After death, the balloon object detached in Die rises 0.02 units per physics step.
            balloon.transform.position += new Vector3(0f, 0.02f, 0f);
            return;
        }

        // Velocity is axis × moveSpeed × step time, with vertical also scaled by 1.5. For example,
        // moveSpeed 100, horizontal 0.2 and vertical 0 at a 0.02 s step give (0.4, 0).
        if(!allowControls)
        {
            if(!tied)
            {
                if(horizontalAxis >= 0)
                {
                    rb.velocity = new Vector2(horizontalAxis * moveSpeed * Time.deltaTime, verticalAxis * moveSpeed * 1.5f * Time.deltaTime);
                }
                else if(horizontalAxis < 0)
                {
                    rb.velocity = new Vector2(horizontalAxis * moveSpeed * Time.deltaTime, verticalAxis * moveSpeed * 1.5f * Time.deltaTime);
                }
            }
        }
        else
        {
            rb.velocity = new Vector2(horizontalAxis * moveSpeed * Time.deltaTime, verticalAxis * moveSpeed * 1.5f * Time.deltaTime);
        }

        if(driving)
        {
            // Re-applied every step so the parented player isn't moved by its own physics.
            ply.GetComponent<Rigidbody2D>().isKinematic = true;
            
            horizontalAxis = Mobile_AxisController.xAxis;
            // With no input, a driven balloon without granted controls drifts right at 0.5; with
            // controls granted, no vertical input makes it sink at 0.5.
            if(!allowControls)
            {
                if(horizontalAxis == 0)
                {
                    rb.velocity = new Vector2(0.5f, rb.velocity.y);
                }
            }
            else
            {
                if(verticalAxis == 0)
                {
                    rb.velocity = new Vector2(rb.velocity.x, -0.5f);
                }
            }
        }

        // A lerp factor of deltaTime × 10 closes about a fifth of the remaining angle per 0.02 s
        // step.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(rotation), Time.deltaTime * 10f);
    }

    /// <summary>
    /// Boards the player: the player's physics and collider are switched off and it is parented to
    /// the balloon so it moves with it. The balloon becomes dynamic and the burner and its sound
    /// start.
    /// </summary>
    void EnableDriving()
    {
        PlayerBehaviour.canPlyMove = false;
        ply.GetComponent<Rigidbody2D>().isKinematic = true;
        ply.GetComponent<BoxCollider2D>().enabled = false;
        ply.transform.parent = gameObject.transform;
        driving = true;
        rb.isKinematic = false;
        fire.SetActive(true);
        GetComponent<AudioSource>().Play();

        canMove = true;
    }

    /// <summary>
    /// Reverses EnableDriving for the player and the burner, but leaves the balloon body dynamic
    /// and canMove unchanged.
    /// </summary>
    void DisableDriving()
    {
        driving = false;
        PlayerBehaviour.canPlyMove = true;
        ply.GetComponent<Rigidbody2D>().isKinematic = false;
        ply.GetComponent<BoxCollider2D>().enabled = true;
        ply.transform.parent = null;
        fire.SetActive(false);
        GetComponent<AudioSource>().Stop();
    }

    void AxisControl()
    {
        if(driving && !dead)
        {
        }
        else if(!tied && !dead)
        {
            // When untied but not driven, the balloon sinks at 0.6 while the player is near so it
            // can be boarded. Otherwise gravity is off and it drifts right at 0.2.
            if(inRangeForUse)
            {
                verticalAxis = -0.6f;
            }
            else
            {
                rb.gravityScale = 0f;
                horizontalAxis = 0.2f;
                verticalAxis = 0f;
            }
        }

        if(dead)
        {
            verticalAxis = 0;
            horizontalAxis = 0;
        }
    }

    void UseControl()
    {
        if(PlayerBehaviour.dead)
        {
            DisableDriving();
        }
    }

    /// <summary>
    /// Detaches the balloon part so FixedUpdate can float it away, plays the death sequence, stops
    /// camera follow, removes the use icon and schedules the scene reload.
    /// </summary>
    public void Die()
    {
        dead = true;
        balloon.transform.parent = null;
        rb.isKinematic = false;
        rb.gravityScale = 0.2f;
        animation.setSequence("death", true);
        animation.CancelInvoke();
        CameraFollowPlayer.followPlayerStatic = false;
        Destroy(useIcon);
        destroyBalloon.Play();
        StartCoroutine(ReloadCheckpoint());
    }

    IEnumerator ReloadCheckpoint()
    {
        yield return new WaitForSeconds(1f);
        // Reloads the current scene with a one-second black fade; Start then chooses the balloon's
        // spawn again from BalloonListensCheckpoints.
        AutoFade.LoadLevel(Application.loadedLevel, 1, 1, Color.black);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            inRangeForUse = true;
            iTween.ScaleTo(useIcon, useIconOriginalSize, 0.5f);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            inRangeForUse = false;
            iTween.ScaleTo(useIcon, new Vector3(0, 0, 0), 0.5f);
        }
    }

    /// <summary>
    /// Losing contact with anything other than the player re-runs boarding, which re-parents the
    /// player and restarts the burner and its sound.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if(driving)
        {
            if(col.gameObject.tag != "Player")
            {
                DisableDriving();
                EnableDriving();
            }
        }
    }

    /// <summary>
    /// Makes FixedUpdate always apply the input velocity, even while tied, and makes an idle driven
    /// balloon sink instead of drifting.
    /// </summary>
    public void AllowControls()
    {
        allowControls = true;
    }
}
