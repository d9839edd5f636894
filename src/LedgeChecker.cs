/*
 * Lets the player hang from ledges and then climb up or drop off. A trigger on a child object
 * detects tagged ledges and sets a grab state. While that state is set, Update pulls the parent
 * toward a point beside the ledge each frame. The jump button either drops the player away from
 * the ledge or starts the climb animation. When the climb ends, ClimbAnimationEnded moves the
 * player on top of the ledge. Both dropping and finishing a climb go through ResetToDefaults,
 * which gives control and physics back and re-arms the detector half a second later.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Player/LedgeChecker")]
public class LedgeChecker : MonoBehaviour 
{
	
	private Rigidbody2D plyRB; 
	private Animator anim;
	private Vector3 velocity = Vector3.zero;
	private Vector3 posBeforeClimb;
	private Vector3 climbOffsetLeft;
	private Vector3 climbOffsetRight;
	private bool shouldGrabLedge;
	private bool inverted;
	private float climbAnimLength;
	public int sideFacing;
	private Vector3 ledgePos;
	public BoxCollider2D targetLedge;
	private bool canDrop;
	public static bool grabbedLedge;
	private PlayerBehaviour pb;
	private BoxCollider2D bxCol;
	private Vector2 ledgeCheckerStartOffset;
	private Vector2 ledgeCheckerChangeOffsetLeft;
	private Vector2 ledgeCheckerChangeOffsetRight;
	private Vector2 bxColStartSize;
	private Vector2 bxColChangeSize;
	private float previousGravityScale;
	private bool dropForce;
	private float forceDirection;
	/// <summary>
	/// This flag is static, so SetCanClimb affects every instance. Each climb or drop clears it
	/// again, so it must be set anew before the next climb.
	/// </summary>
	private static bool canClimb;
	
	void OnEnable() 
	{
	    Mobile_JumpInput.JumpButtonPressed += PressedButton;
	}

	void OnDisable() 
	{ 
	    Mobile_JumpInput.JumpButtonPressed -= PressedButton;
	}
	
    /// <summary>
    /// Holding the stick away from the wall the player faces drops the player off that side. Any
    /// other stick position, including neutral, tries to climb. For example, facing right
    /// (sideFacing 1) with xAxis at -0.4 calls Drop(-1).
    /// </summary>
    void PressedButton() 
	{
		float xAxis = Mobile_AxisController.xAxis;

		// Only a hanging player drops or climbs.
		if (grabbedLedge == false)
		{
			return;
		}

		if (sideFacing == 1)
		{
			if (xAxis < 0)
			{
				Drop(-1);
			}
			else
			{
				ClimbUp();
			}
		}
		else
		{
			if (xAxis > 0)
			{
				Drop(1);
			}
			else
			{
				ClimbUp();
			}
		}
	}

	void Start ()
	{
		canDrop = true;
		plyRB = transform.parent.GetComponent<Rigidbody2D>(); 
		anim = transform.parent.GetComponent<Animator>();
		pb = transform.parent.GetComponent<PlayerBehaviour>();
		// Dividing by 7 gives about (±0.19, 0.229). ClimbAnimationEnded applies twice this value,
		// about 0.38 sideways and 0.457 up.
		climbOffsetLeft = new Vector3(-1.3305f, 1.6f, 0) / 7;
		climbOffsetRight = new Vector3(1.3305f, 1.6f, 0) / 7;
		bxCol = GetComponent<BoxCollider2D>();
		ledgeCheckerStartOffset = bxCol.offset;
		// These values are used only while gliding, together with the smaller box size, so the
		// detector sits lower and off to the facing side.
		ledgeCheckerChangeOffsetRight = new Vector2(0.82f, -1);
		ledgeCheckerChangeOffsetLeft = new Vector2(0.9f, -1);
		bxColChangeSize = new Vector2(0.3f, 0.45f);
		bxColStartSize = bxCol.size;
		grabbedLedge = false;
	}
	
	void Update ()
	{
		if (targetLedge!= null)
		{
			if (sideFacing == 1)
			{
				// The hang point is offset from the ledge's transform by the collider's full size,
				// not its bounds. It goes to the left of the ledge when facing right and to the
				// right when facing left.
				ledgePos = targetLedge.transform.position + new Vector3(-targetLedge.size.x, targetLedge.size.y, 0);
			}
			else
			{
				ledgePos = targetLedge.transform.position + new Vector3(targetLedge.size.x, targetLedge.size.y, 0);
			}
		}
		if (pb.gliding == true)
		{
			if (sideFacing == 1)
			{
				bxCol.offset = ledgeCheckerChangeOffsetRight;
			}
			else
			{
				bxCol.offset = ledgeCheckerChangeOffsetLeft;
			}
			bxCol.size = bxColChangeSize;
		}
		else
		{
			bxCol.offset = ledgeCheckerStartOffset;
			bxCol.size = bxColStartSize;
		}

		// GrabLedge must run every frame while the flag is set, because the SmoothDamp pull
		// advances only a little on each call.
		if (shouldGrabLedge == true)
		{
			GrabLedge();
		}
	}
	
	void FixedUpdate()
	{
		// The drop push is applied on a single physics step and then cleared. A forceDirection
		// other than ±1 still gets the downward push but no sideways one.
		if (dropForce == true)
		{
			if (forceDirection == 1)
			{
				plyRB.AddForce(Vector2.right * Time.deltaTime * 13f, ForceMode2D.Impulse);
				
			}
			else if (forceDirection == -1)
			{
				plyRB.AddForce(Vector2.left * Time.deltaTime * 13f, ForceMode2D.Impulse);
			}
				plyRB.AddForce(Vector2.down * Time.deltaTime * 3f, ForceMode2D.Impulse);
			dropForce = false;
		}
	}
	
	/// <summary>
	/// The parent is moved by twice the side's climb offset. When either the local or the global
	/// inverted flag is set, the vertical part is flipped and nudged by 0.05, giving a drop of
	/// about (-0.2286 + 0.05) × 2 ≈ -0.357.
	/// </summary>
	public void ClimbAnimationEnded()
	{
		if (inverted == false && PlayerBehaviour.invertedGravity == false)
		{	
			if (sideFacing == -1)
			{
				transform.parent.position = transform.parent.position + climbOffsetLeft * 2;
			}
			else
			{		
				transform.parent.position = transform.parent.position + climbOffsetRight * 2;	
			}
		}
		else
		{
			if (sideFacing == -1)
			{
				transform.parent.position = transform.parent.position + new Vector3(climbOffsetLeft.x, -climbOffsetLeft.y + 0.05f, 0) * 2;
			}
			else
			{		
				transform.parent.position = transform.parent.position + new Vector3(climbOffsetRight.x, -climbOffsetRight.y + 0.05f, 0) * 2;	
			}
		}
		ResetToDefaults();
	}
	
	void GrabLedge()
	{
		// The smoothing time is tied to the frame time, so the pull gets stiffer at higher frame
		// rates. The shared velocity field carries the damping state from one frame to the next.
		transform.parent.position = Vector3.SmoothDamp(transform.parent.position, ledgePos, ref velocity, Time.deltaTime * 4);
		if (grabbedLedge == true)
		{
		// The body is frozen only while grabbedLedge is set. ResetToDefaults is what makes it
		// dynamic again.
		plyRB.isKinematic = true;
		plyRB.velocity = new Vector2(0, 0);
		}
		LedgeControls();
	}
	
	void LedgeControls()
	{
		
	}
	
	/// <summary>
	/// Sets up a one-shot push for the next FixedUpdate, then restores normal control through
	/// ResetToDefaults.
	/// </summary>
	public void Drop(int forceDirection)
	{
		anim.SetBool("hangingToClimb", false);
		anim.CrossFade("ToDownJump000", 0);
		canClimb = false;
		shouldGrabLedge = false;
		this.forceDirection = forceDirection;
		dropForce = true;
		ResetToDefaults();
	}
	
	/// <summary>
	/// Does nothing unless SetCanClimb has been called since the last climb or drop. The detector
	/// is switched off so the ledge can't be grabbed again in the middle of the climb.
	/// </summary>
	void ClimbUp()
	{
		if (canClimb == true)
		{	
			anim.CrossFade("HangingToClimb", 0);
			canDrop = false;
			canClimb = false;
			GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	/// <summary>
	/// Restores the gravity sign that was saved when the ledge was grabbed (1 or -1), hands
	/// movement back to the player, and turns the detector off. The coroutine turns it back on
	/// after 0.5 s, so the ledge just left can't be grabbed again at once.
	/// </summary>
	void ResetToDefaults()
	{
		GetComponent<BoxCollider2D>().enabled = false;
		PlayerBehaviour.EnablePlayerSound();
		canDrop = true;
		shouldGrabLedge = false;
		anim.SetBool("idleToClimb", false);
		anim.SetBool("hangingToClimb", false);
		PlayerBehaviour.canPlyMove = true;
		plyRB.isKinematic = false;
		plyRB.gravityScale = previousGravityScale;
		grabbedLedge = false;
		anim.CrossFade("ToDownJump000", 0);
		StartCoroutine(EnableCollider());
	}

	IEnumerator EnableCollider()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<BoxCollider2D>().enabled = true;
	}
	
	/// <summary>
	/// Nothing is grabbed while the player holds an object. A normal ledge is grabbed only under
	/// positive gravity. An inverted ledge needs a gravityScale of exactly -1 and the global
	/// inverted-gravity flag, although inverted is set as soon as the first two conditions match.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject != null)
		{
			if (PlayerBehaviour.pickedUpObject == false)
			{
				if (col.tag == "ledge" && plyRB.gravityScale > 0)
				{
					anim.CrossFade("Hanging", 0);
					inverted = false;
					targetLedge = col.GetComponent<BoxCollider2D>();
					shouldGrabLedge = true;
					grabbedLedge = true;
					pb.gliding = false;
					previousGravityScale = 1;
					PlayerBehaviour.canPlyMove = false;
				}
				if (col.tag == "ledgeInverted" && plyRB.gravityScale == -1)
				{
					inverted = true;
					
					if (PlayerBehaviour.invertedGravity == true)
					{
						anim.CrossFade("Hanging", 0);
						targetLedge = col.GetComponent<BoxCollider2D>();
						shouldGrabLedge = true;
						PlayerBehaviour.canPlyMove = false;
						previousGravityScale = -1;
						grabbedLedge = true;
					}
				}
			}
		}
	}
	
	public static void SetCanClimb()
	{
		canClimb = true;
	}
}
