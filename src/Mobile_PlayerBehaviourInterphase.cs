/*
 * Drives the player on mobile from static inputs that other scripts share.
 * Mobile_AxisController.xAxis is copied into horizontalInput each Update, and FixedUpdate smooths
 * the rigidbody's horizontal velocity toward that input. Jump is subscribed to
 * Mobile_JumpInput.JumpButtonPressed only while the component is enabled. Grounded casts a ray
 * down, and it also updates the jump animator flags and footstep state. The static flags
 * canPlyMove, canJump and getUp let other scripts freeze or release the player.
 */
using System.Collections;
using UnityEngine;

public class Mobile_PlayerBehaviourInterphase : MonoBehaviour
{

    /// <summary>
    /// The hash is compared with shortNameHash in Grounded to spot the jump-start state.
    /// </summary>
    int jumpingStateAnim = Animator.StringToHash("Elin_ToJump001");

    public static bool canPlyMove;
    public float moveSpeed;
    Rigidbody2D plyRB;
    Animator anim;
    /// <summary>
    /// This flag is set by Jump so that the ray, which still hits the ground right after takeoff,
    /// keeps "jumping" on instead of resetting it. It is cleared 0.5 s later or as soon as the ray
    /// misses.
    /// </summary>
    bool turnOffRaycast;
    LedgeCheckerInterphaseI ledgeChecker;
    bool gliding;
    BoxCollider2D bxCol;
    public static bool getUp;
    Vector3 smoothDampVelocity = Vector3.zero;
    public static bool canJump;
    AudioSource audio;
    static AudioSource audioStatic;
    public AudioClip walkingOnWood;
    bool noFootsteps;
    public static float horizontalInput;

    void Start ()
    {
        plyRB = GetComponent<Rigidbody2D> ();
        anim = transform.GetComponent<Animator> ();
        ledgeChecker = GetComponentInChildren<LedgeCheckerInterphaseI> ();
        bxCol = GetComponent<BoxCollider2D> ();
        turnOffRaycast = false;
        canPlyMove = true;
        getUp = false;
        anim.SetBool ("lookDown", false);
        canJump = true;
        audio = GetComponent<AudioSource> ();
        audioStatic = audio;
        horizontalInput = 0f;
    }

    void OnEnable ()
    {
        Mobile_JumpInput.JumpButtonPressed += Jump;
    }

    void OnDisable ()
    {
        Mobile_JumpInput.JumpButtonPressed -= Jump;
    }

    void FixedUpdate ()
    {
        // While hanging from a ledge, all physics velocity is zeroed and input is ignored.
        if (LedgeCheckerInterphaseI.caught)
        {
            plyRB.velocity = Vector2.zero;
            return;
        }
        if (canPlyMove == false)
        {
            plyRB.velocity = new Vector2 (0f, plyRB.velocity.y);
            anim.SetBool ("moving", false);
        }
        else
        {
            // The target x is horizontalInput × moveSpeed × deltaTime. For example, input 1,
            // moveSpeed 300 and a 0.02 step give 6 units per second. The smoothing time is 2.5
            // steps, and the vertical speed is left as it is.
            plyRB.velocity = Vector3.SmoothDamp (plyRB.velocity, new Vector3 (horizontalInput * moveSpeed * Time.deltaTime, plyRB.velocity.y), ref smoothDampVelocity, Time.deltaTime * 2.5f);
        }
    }

    void Jump ()
    {
        if (canPlyMove)
        {
            if (canJump)
            {
                // jumpOnce blocks a second impulse for 0.7 s, so repeated presses during coyote
                // time cannot stack jumps.
                if (jumpOnce == false)
                {
                    JumpSomething (4.3f);
                    jumpOnce = true;
                    StartCoroutine (ResetJumpOnce ());
                }
                turnOffRaycast = true;
                anim.SetBool ("jumping", true);
            }
        }
    }

    float jumpTimer;
    bool jumpTimerOnce;
    bool jumpOnce;
    void Update ()
    {
        if (PauseGame.paused)
            return;
        if (LedgeCheckerInterphaseI.caught)
            return;
        // After a sit, getUp plays sitToIdle and gives control back only once the animator reaches
        // "Elin Idle".
        if (getUp)
        {
            anim.SetBool ("sitToIdle", true);
            IntroBehaviour.startGame = false;
        }
        if (anim.GetCurrentAnimatorStateInfo (0).IsName ("Elin Idle") && getUp)
        {
            canPlyMove = true;
            getUp = false;
        }
        // The animator gets twice the vertical speed, so a fall at -3 units/s sends 6.
        anim.SetFloat ("fallingVelocity", Mathf.Abs(plyRB.velocity.y) * 2f);
        if (canPlyMove == false)
        {
            plyRB.velocity = new Vector2 (0f, plyRB.velocity.y);
            anim.SetBool ("moving", false);
            return;
        }

        // Input is read only after the early returns, so a frozen player keeps the last value.
        horizontalInput = Mobile_AxisController.xAxis;

        if (!Grounded ())
        {
            // This gives a grace period: after leaving the ground, canJump stays true for 0.08 s
            // of accumulated time, then it locks until the next landing clears jumpTimerOnce.
            if (jumpTimerOnce == false)
            {
                canJump = true;
                jumpTimer += Time.deltaTime;
                if (jumpTimer >= 0.08f)
                {
                    jumpTimerOnce = true;
                    canJump = false;
                    jumpTimer = 0f;
                }
            }
            else
            {
                canJump = false;
            }
        }
        if (Grounded ())
        {
            // Right after a jump the ray still touches ground, so canJump is not restored until
            // turnOffRaycast clears.
            if (turnOffRaycast == false)
            {
                canJump = true;
            }

            jumpTimerOnce = false;
        }
        if (Falling () && !Grounded ())
        {
            anim.SetBool ("jumpingDown", true);
        }
        if (Grounded ())
        {
            anim.SetBool ("jumpingDown", false);
        }
        CheckRotation ();
        if (horizontalInput != 0f && Grounded ())
        {
            anim.SetBool ("moving", true);
            // The footstep loop starts only if nothing is playing and the surface isn't tagged
            // NoFootsteps. Stopping or leaving the ground stops it.
            if (!audio.isPlaying && noFootsteps == false)
            {
                audio.clip = walkingOnWood;
                audio.Play ();
                audio.volume = 0.2f;
                audio.loop = true;
            }
        }
        else
        {
            anim.SetBool ("moving", false);
            audio.Stop ();
        }
    }

    void CheckRotation ()
    {
        // A zero input changes nothing, so the player keeps facing the last direction. Facing left
        // is a 180° Y turn, and ledgeChecker.sideFacing mirrors it as -1 or 1.
        if (horizontalInput < 0f)
        {
            ledgeChecker.sideFacing = -1;
            transform.rotation = Quaternion.Euler (new Vector3 (0f, 180f, 0f));
        }
        else if (horizontalInput > 0f)
        {
            ledgeChecker.sideFacing = 1;
            transform.rotation = Quaternion.identity;
        }
    }

    bool Falling ()
    {
        if (plyRB.velocity.y < 0f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool Grounded ()
    {
        // The ray starts at the player's pivot and reaches 0.8 units down. Any collider within
        // that range counts as ground.
        RaycastHit2D hitInfo = Physics2D.Raycast (transform.position, Vector2.down, 0.8f);
        if (hitInfo.collider != null)
        {

            if (turnOffRaycast == true)
            {
                anim.SetBool ("jumping", true);
                StartCoroutine (TurnOffRaycast ());
            }
            else
            {
                anim.SetBool ("jumping", false);
                // On landing, a leftover jump-start state is cut straight to idle.
                if (anim.GetCurrentAnimatorStateInfo (0).shortNameHash == jumpingStateAnim)
                {
                    anim.CrossFade ("Elin Idle", 0f);
                }
                anim.SetBool ("jumpingDown", false);
            }
            if (hitInfo.collider.gameObject.tag == "NoFootsteps")
            {
                noFootsteps = true;
            }
            else
            {
                noFootsteps = false;
            }

            return true;
        }
        else
        {
            turnOffRaycast = false;
            return false;
        }
    }

    void JumpSomething (float howMuch)
    {
        AddVelocityUpward (howMuch);
    }

    /// <summary>
    /// Vertical impulse is multiplied by mass, so the velocity change is howMuch whatever the mass.
    /// A twentieth of the current horizontal speed is added as well.
    /// </summary>
    public void AddVelocityUpward (float howMuch)
    {
        anim.SetBool ("jumping", true);
        // Vertical impulse is multiplied by mass, so the velocity change is howMuch whatever the
        // mass; a twentieth of the current horizontal speed is carried as well.
        Vector2 jumpVelocity = new Vector2 (plyRB.velocity.x / 20f, howMuch * plyRB.mass);
        plyRB.AddForce (jumpVelocity, ForceMode2D.Impulse);
    }

    IEnumerator TurnOffRaycast ()
    {
        yield return new WaitForSeconds (0.5f);
        turnOffRaycast = false;
    }

    void EnableControls ()
    {
        canPlyMove = true;
        plyRB.isKinematic = false;
    }

    void ClimbAnimationEnded ()
    {
        ledgeChecker.ClimbAnimationEnded ();
    }

    /// <summary>
    /// For 0.2 s the collider is shifted 0.144 units toward the facing side, and then its previous
    /// offset is restored.
    /// </summary>
    void StartedFallingOffLedge ()
    {
        Vector2 previousOffset = bxCol.offset;
        if (ledgeChecker.sideFacing == -1)
        {
            bxCol.offset = new Vector2 (bxCol.offset.x - 0.14418076f, bxCol.offset.y);
        }
        else
        {
            bxCol.offset = new Vector2 (bxCol.offset.x + 0.14418076f, bxCol.offset.y);
        }
        StartCoroutine (ResetBoxCollider (previousOffset));
    }

    IEnumerator ResetBoxCollider (Vector2 previousOffset)
    {
        yield return new WaitForSeconds (0.2f);
        bxCol.offset = previousOffset;
    }

    /// <summary>
    /// resetAll is held true for 0.1 s and then cleared, long enough for the animator to act on it.
    /// </summary>
    public void ResetPlayerAnimations ()
    {
        anim.SetBool ("resetAll", true);
        anim.SetBool ("moving", false);
        anim.SetBool ("jumping", false);
        anim.SetBool ("gliding", false);
        anim.SetBool ("jumpingDown", false);
        StartCoroutine (ResetAnimator ());
    }

    IEnumerator ResetAnimator ()
    {
        yield return new WaitForSeconds (0.1f);
        anim.SetBool ("resetAll", false);
    }


    /// <summary>
    /// These static methods work on the AudioSource stored in Start, so they need an instance to
    /// have started first.
    /// </summary>
    public static void DisablePlayerSound ()
    {
        audioStatic.enabled = false;
    }

    public static void EnablePlayerSound ()
    {
        audioStatic.enabled = true;
    }


    public void SetLedgeCheckerCanClimb ()
    {
        // The scene name chooses which ledge checker class receives SetCanClimb.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "ACT I - Interphase")
        {
            LedgeCheckerInterphaseI.SetCanClimb ();
        }
        else
        {
            LedgeChecker.SetCanClimb ();
        }
    }


    IEnumerator ResetJumpOnce ()
    {
        yield return new WaitForSeconds (0.7f);
        jumpOnce = false;
    }
}
