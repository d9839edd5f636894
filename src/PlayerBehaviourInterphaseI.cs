/*
 * Player controller for the Interphase scene. FixedUpdate eases the Rigidbody2D's horizontal
 * velocity toward the static horizontalInput. Update handles grounding, a short jump window after
 * leaving a ledge, the fall animation, facing and footstep audio. Jumps arrive through the
 * Mobile_JumpInput.JumpButtonPressed event. Movement gating reads the static canPlyMove and getUp
 * on Mobile_PlayerBehaviourInterphase, not this class's own statics, and
 * LedgeCheckerInterphaseI.caught freezes the player entirely. Grounded also updates animation and
 * footstep state on every call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/PlayerBehaviourInterphaseI")]
public class PlayerBehaviourInterphaseI : MonoBehaviour 
{

	public static bool canPlyMove;
	public float moveSpeed;

	private Rigidbody2D plyRB;
	private Animator anim;

    private bool turnOffRaycast;

	private LedgeCheckerInterphaseI ledgeChecker;

	private bool gliding;

	private BoxCollider2D bxCol;

    private Vector3 smoothDampVelocity =  Vector3.zero;

	public static bool getUp;

	public static bool canJump;

    private AudioSource audio;

    /// <summary>
    /// Static copy of the AudioSource from the most recent Start, so the static
    /// Disable/EnablePlayerSound can reach it. It is null before any Start runs.
    /// </summary>
    private static AudioSource audioStatic;
    public AudioClip walkingOnWood;

    private bool noFootsteps;

	/// <summary>
	/// The only writes in this class set it to 0. Its sign sets the facing and scales the target
	/// velocity.
	/// </summary>
	public static float horizontalInput;

	private float jumpTimer;
	private bool jumpTimerOnce;

    // For mobile input
    private int jumpingStateAnim = Animator.StringToHash("Elin_ToJump001");

    private bool jumpOnce;

	// Opening
	
	void Start () 
	{
		plyRB = GetComponent<Rigidbody2D>();
		anim = transform.GetComponent<Animator>();

		ledgeChecker = GetComponentInChildren<LedgeCheckerInterphaseI>();
		bxCol = GetComponent<BoxCollider2D>();

        turnOffRaycast = false;

		// Start makes the player free to move and not sitting, using the statics that Update and
		// FixedUpdate read.
		Mobile_PlayerBehaviourInterphase.canPlyMove = true;
		Mobile_PlayerBehaviourInterphase.getUp = false;
        anim.SetBool("lookDown", false);

		canJump = true;

        audio = GetComponent<AudioSource>();
        audioStatic = audio;

        horizontalInput = 0f;
	}

    // For mobile input
    void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable means a disabled player ignores
        // the button, and re-enabling adds only one handler.
        Mobile_JumpInput.JumpButtonPressed += Jump;
    }

    void OnDisable()
    {
        Mobile_JumpInput.JumpButtonPressed -= Jump;
    }

	// Update
	
	void FixedUpdate ()
	{
        if (LedgeCheckerInterphaseI.caught)
        {
            // While caught on a ledge, both velocity axes are zeroed and no movement is applied.
            plyRB.velocity = Vector2.zero;
            return;
        }

        if (Mobile_PlayerBehaviourInterphase.canPlyMove == false)
        {
            horizontalInput = 0;;

            plyRB.velocity = new Vector2(0, plyRB.velocity.y);
            anim.SetBool("moving", false);
            return;
        }

        // Target x is horizontalInput × moveSpeed × step. For example, input 1, moveSpeed 250 and
        // a 0.02 s step give 5 units/s. y passes through unchanged, and the smooth time is 0.05 s.
        plyRB.velocity = Vector3.SmoothDamp(plyRB.velocity, new Vector3(horizontalInput * moveSpeed * Time.deltaTime, plyRB.velocity.y), ref smoothDampVelocity, Time.deltaTime * 2.5f);
	}

    // For mobile input
    void Jump()
    {
        // Every press during canJump sets the jumping animation and turnOffRaycast. The 4.3
        // impulse comes at most once per 0.7 s, until ResetJumpOnce clears jumpOnce.
        if (canJump)
        {
            if (!jumpOnce)
            {
                JumpSomething(4.3f);
                jumpOnce = true;

                StartCoroutine(ResetJumpOnce());
            }

            turnOffRaycast = true;
            anim.SetBool("jumping", true);
        }
    }

	void Update () 
	{
        // While paused, Update does nothing, but FixedUpdate keeps applying velocity.
        if (PauseGame.paused)
            return;

        if (LedgeCheckerInterphaseI.caught)
            return;

		// Sitting up plays sit-to-idle. Movement is restored only once the Animator reaches the
		// Elin Idle state.
		if (Mobile_PlayerBehaviourInterphase.getUp)
        {
            anim.SetBool("sitToIdle", true);
            IntroBehaviour.startGame = false;
        }
		if (anim.GetCurrentAnimatorStateInfo(0).IsName("Elin Idle") && Mobile_PlayerBehaviourInterphase.getUp)
        {
			Mobile_PlayerBehaviourInterphase.canPlyMove = true;
			Mobile_PlayerBehaviourInterphase.getUp = false;
		}

        // The fall speed feeds the Animator as an absolute value, doubled, whether rising or
        // falling.
        anim.SetFloat("fallingVelocity", Mathf.Abs(plyRB.velocity.y) * 2f);

		if (Mobile_PlayerBehaviourInterphase.canPlyMove == false)
		{
            horizontalInput = 0;
			plyRB.velocity = new Vector2(0, plyRB.velocity.y);
			anim.SetBool("moving", false);
			return;
		}

        #region Jump timer

        // After leaving the ground, canJump stays true for 0.08 s of airborne time (about 5 frames
        // at 60 fps). After that it stays false until the player lands, because jumpTimerOnce
        // stops the timer from restarting mid-air.
        if (!Grounded())
        {
            if (!jumpTimerOnce)
            {
                canJump = true;
                jumpTimer += Time.deltaTime;

                if (jumpTimer >= 0.08f)
                {
                    jumpTimerOnce = true;
                    canJump = false;
                    jumpTimer = 0;
                }
		    }
		    else
            {
			    canJump = false;
		    }
	    }

        if (Grounded())
        {
            // Just after a jump, turnOffRaycast keeps canJump from being restored while the ray
            // still touches the ground.
            if (!turnOffRaycast)
                canJump = true;

            jumpTimerOnce = false;
            jumpTimer = 0;
        }

        #endregion

        #region Fall animation control

        if (Falling() && !Grounded())
            anim.SetBool("jumpingDown", true);
        if (Grounded())
            anim.SetBool("jumpingDown", false);

        #endregion

		// Facing is set after the jump and fall logic and before the footstep check, from the same
		// horizontalInput.
		CheckRotation();

        if (horizontalInput != 0 && Grounded())
        {
            anim.SetBool("moving", true);

            // A looped footstep clip starts at volume 0.2 only if nothing is playing and the
            // surface is not tagged NoFootsteps. Any frame without grounded input stops it.
            if (!audio.isPlaying && !noFootsteps)
            {
                audio.clip = walkingOnWood;
                audio.Play();
                audio.volume = 0.2f;
                audio.loop = true;
            }
		}
		else
        {
			anim.SetBool("moving", false);
			audio.Stop();
		}
	}

	private void CheckRotation()
	{
		// Negative input turns the player 180° around Y and sets sideFacing to -1. Zero input
		// keeps the last facing.
		if (horizontalInput < 0)
        {
			ledgeChecker.sideFacing = -1;
			transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		} else if (horizontalInput > 0)
        {
			ledgeChecker.sideFacing = 1;
			transform.rotation = Quaternion.identity;
		}
	}
    
	private bool Falling()
	{
		if (plyRB.velocity.y < 0)
			return true;
		return false;
	}

    private bool Grounded()
    {
        // A ray of length 0.8 straight down from the transform's position. Grounded is called up
        // to four times per Update, and each call runs the side effects below.
        RaycastHit2D ray = Physics2D.Raycast(transform.position, Vector2.down, 0.8f);

        if (ray.collider != null)
        {
            // Used to make sure I can't jump while on the ground
            if (turnOffRaycast == true)
            {
                // Each grounded call during the jump window starts another TurnOffRaycast. The
                // first one to finish, 0.5 s later, clears the flag.
                anim.SetBool("jumping", true);
                StartCoroutine(TurnOffRaycast());
            }
            else
            {
                anim.SetBool("jumping", false);

                // If the player lands while the jump-start state is still playing, the Animator
                // snaps to idle without blending.
                if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == jumpingStateAnim)
                {
                    anim.CrossFade("Elin Idle", 0.0f);
                }

                anim.SetBool("jumpingDown", false);
            }

            if(ray.collider.gameObject.tag == "NoFootsteps")
            {
                noFootsteps = true;
            }
            else
            {
                noFootsteps = false;
            }

                return true;
        }

        // Leaving the ground clears the jump lock at once, so the coyote window above is not
        // blocked.
        turnOffRaycast = false;
		return false;
	}

    // Used to make elin not jump when she's standing on the ground
	private IEnumerator TurnOffRaycast()
	{
		yield return new WaitForSeconds(0.5f);

		turnOffRaycast = false;
	}

	private void JumpSomething(float howMuch)
	{
        AddVelocityUpward(howMuch);
	}

	#region Jump on a thing

    public void AddVelocityUpward(float howMuch)
    {
        anim.SetBool("jumping", true);

        // The y impulse is howMuch × mass, so the upward velocity change equals howMuch whatever
        // the mass: 4.3 units/s from Jump. The x impulse is a twentieth of the current horizontal
        // velocity; with mass 1 and vx = 5, that adds 0.25.
        Vector2 jump = new Vector2(plyRB.velocity.x / 20, howMuch * plyRB.mass);
        plyRB.AddForce(jump, ForceMode2D.Impulse);
    }

	#endregion

	#region Enable and disable from outside

	private void EnableControls()
	{
		Mobile_PlayerBehaviourInterphase.canPlyMove = true;
		plyRB.isKinematic = false;
	}

	// Climb animation ending control


	private void ClimbAnimationEnded()
	{
		ledgeChecker.ClimbAnimationEnded();
	}

	// Startedfalling
	
	private void StartedFallingOffLedge()
	{
		// The box collider shifts 0.14418076 toward the facing side, and the original offset is
		// restored 0.2 s later.
		Vector2 previousOffset = bxCol.offset;

		if (ledgeChecker.sideFacing == -1)
		{
			bxCol.offset = new Vector2(bxCol.offset.x - 0.14418076f, bxCol.offset.y);
		}
		else
		{
			bxCol.offset = new Vector2(bxCol.offset.x + 0.14418076f, bxCol.offset.y);
		}

		StartCoroutine(ResetBoxCollider(previousOffset));
	}

	private IEnumerator ResetBoxCollider(Vector2 previousOffset)
	{
		yield return new WaitForSeconds(0.2f);

		bxCol.offset = previousOffset;
	}

    public void ResetPlayerAnimations()
    {
        // resetAll is held true for 0.1 s while the motion flags are cleared, then ResetAnimator
        // turns it off.
        anim.SetBool("resetAll", true);

        anim.SetBool("moving", false);
        anim.SetBool("jumping", false);
        anim.SetBool("gliding", false);
        anim.SetBool("jumpingDown", false);

        StartCoroutine(ResetAnimator());
    }

    private IEnumerator ResetAnimator()
    {
        yield return new WaitForSeconds(0.1f);

        anim.SetBool("resetAll", false);
    }

    public static void DisablePlayerSound()
    {
        // Relies on audioStatic having been set by Start.
        audioStatic.enabled = false;
    }

    public static void EnablePlayerSound()
    {
        audioStatic.enabled = true;
    }

    public void SetLedgeCheckerCanClimb()
    {
        // The active scene's name selects which ledge checker's static SetCanClimb is called.
        if(SceneManager.GetActiveScene().name == "ACT I - Interphase")
            LedgeCheckerInterphaseI.SetCanClimb();
        else
            LedgeChecker.SetCanClimb();
    }

    private IEnumerator ResetJumpOnce()
    {
        yield return new WaitForSeconds(0.7f);

        jumpOnce = false;
    }

	#endregion
}
