/*
 * Child trigger of the player that handles ledge hanging. Entering a "ledge" trigger computes a
 * hang point from the ledge's BoxCollider2D, locks player movement and starts the idle-to-climb
 * animation, and Update then eases the parent to that point. The mobile jump button then drops or
 * climbs, depending on the horizontal axis relative to sideFacing. Climbing needs the static
 * canClimb, which is set through SetCanClimb and used up by each climb. ClimbAnimationEnded
 * applies the final climb offset and resets state.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Player/LedgeCheckerInterphaseI")]
public class LedgeCheckerInterphaseI : MonoBehaviour
{
	Rigidbody2D plyRB;
	Animator anim;
	
	Vector3 posBeforeClimb;
	
	Vector3 climbOffsetLeft;
	Vector3 climbOffsetRight;
	
	bool shouldGrabLedge;
	
	Vector3 velocity = Vector3.zero;
	
	float climbAnimLength;

    public int sideFacing;

    Vector3 ledgePos;

    public static bool caught;

    bool canDrop;

    AudioSource audio;

    private static bool canClimb;
	
	void Start()
	{
        plyRB = transform.parent.GetComponent<Rigidbody2D>();
		anim = transform.parent.GetComponent<Animator>();
		
		// Each offset is about (±0.19, 0.257); ClimbAnimationEnded applies it twice, about (±0.38,
		// 0.514).
		climbOffsetLeft = new Vector3(-1.3305f, 1.8f, 0) / 7;
		climbOffsetRight = new Vector3(1.3305f, 1.8f, 0) / 7;

        audio = GetComponentInParent<AudioSource>();
	}

    void OnEnable()
    {
        // Paired with the unsubscription in OnDisable so a disabled checker ignores the button.
        Mobile_JumpInput.JumpButtonPressed += PressedButton;
    }

    void OnDisable()
    {
        Mobile_JumpInput.JumpButtonPressed -= PressedButton;
    }

    void PressedButton()
    {
        // Pushing away from the ledge drops; anything else tries to climb. E.g. sideFacing 1 with
        // xAxis −0.5 gives Drop(-1), and sideFacing −1 with xAxis 0.3 gives Drop(1).
        float xAxis = Mobile_AxisController.xAxis;

        if (sideFacing == 1) {
            if (xAxis < 0) {
                print("Here -1");
                Drop(-1);
            }
            else {
                ClimbUp();
            }
        }
        else
        {
            if (xAxis > 0) {
                print("Here 1");
                Drop(1);
            }
            else {
                ClimbUp();
            }
        }
    }
	
	void Update()
	{
        if (shouldGrabLedge)
            GrabLedge();
	}
	
	public void ClimbAnimationEnded()
	{
        // Only −1 picks the left offset; any other value uses the right.
        if (sideFacing == -1) {
            transform.parent.position += climbOffsetLeft * 2;
        }
        else
        {
            transform.parent.position += climbOffsetRight * 2;
        }

        ResetToDefaults();
	}
	
	void GrabLedge()
	{
		LedgeControls();
		
		// The smooth time of Time.deltaTime*4 is about 0.067 s at 60 fps.
		transform.parent.position = Vector3.SmoothDamp(transform.parent.position, ledgePos, ref velocity, Time.deltaTime * 4);
	}

    void LedgeControls()
    {
        if (!shouldGrabLedge)
            return;
    }
	
	void Drop(int forceDirection)
	{
		transform.parent.GetComponent<Animator>().CrossFade("ToDownJump000", 0);
	
		shouldGrabLedge = false;
		
		ResetToDefaults();

        if (forceDirection == 1)
        {
            // The impulse is scaled by frame time, e.g. 0.0167*5 ≈ 0.083 at 60 fps, so the push
            // varies with frame rate.
            plyRB.AddForce(Vector2.right * Time.deltaTime * 5, ForceMode2D.Impulse);
        }
        else if (forceDirection == -1)
        {
            plyRB.AddForce(Vector2.left * Time.deltaTime * 5, ForceMode2D.Impulse);
        }
	}

    void ClimbUp()
    {
        // canClimb is static and cleared here, so SetCanClimb must be called again before the next
        // climb.
        if (canClimb) {
            canDrop = false;
            anim.SetBool("idleToClimb", false);
            anim.SetBool("hangingToClimb", true);
            canClimb = false;
        }
    }
	
	void ResetToDefaults()
	{
        // Turning the trigger off for 0.5 s keeps OnTriggerEnter2D from catching the ledge just
        // left while it still overlaps.
        GetComponent<BoxCollider2D>().enabled = false;
        StartCoroutine(EnableCollider());

		shouldGrabLedge = false;
		
		anim.SetBool("idleToClimb", false);
		anim.SetBool("hangingToClimb", false);
		
		PlayerBehaviour.canPlyMove = true;

		plyRB.isKinematic = false;

        caught = false;
	}

    IEnumerator EnableCollider()
    {
        yield return new WaitForSeconds(.5f);
        GetComponent<BoxCollider2D>().enabled = true;
    }
	
	void OnTriggerEnter2D(Collider2D col)
	{
        if (col.gameObject != null)
		{
			if(col.tag == "ledge")
			{
                caught = true;
				if(sideFacing == 1)
				{
                    // Facing 1 hangs left of the ledge's transform by the collider width and up by
                    // its height, e.g. size (0.5, 0.3) gives offset (−0.5, 0.3). Other facings
                    // offset to the right.
                    ledgePos = col.GetComponent<BoxCollider2D>().transform.position + new Vector3(-col.GetComponent<BoxCollider2D>().size.x, col.GetComponent<BoxCollider2D>().size.y, 0);
                }
                else
				{
                    ledgePos = col.GetComponent<BoxCollider2D>().transform.position + new Vector3(col.GetComponent<BoxCollider2D>().size.x, col.GetComponent<BoxCollider2D>().size.y, 0);
                }

                shouldGrabLedge = true;
				PlayerBehaviour.canPlyMove = false;

                anim.SetBool("idleToClimb", true);

                audio.Stop();
			}
		}
	}

    public static void SetCanClimb()
    {
        canClimb = true;
    }

    void OnTriggerStay2D(Collider2D col)
    {
        int fallingStateAnim = Animator.StringToHash("ToDownJump000");
        int jumpingStateAnim = Animator.StringToHash("Elin_ToJump001");

        // Still touching a ledge while in the falling or jumping state drops away from the facing
        // side, e.g. sideFacing 1 gives Drop(-1).
        if (col.gameObject.tag == "ledge") {
            if (anim.GetCurrentAnimatorStateInfo(0).shortNameHash == fallingStateAnim || anim.GetCurrentAnimatorStateInfo(0).shortNameHash == jumpingStateAnim) {
                Drop(sideFacing * -1);
            }
        }
    }
}
