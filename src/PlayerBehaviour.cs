/*
 * Drives the 2D player: FixedUpdate eases the rigidbody's horizontal velocity toward the mobile
 * axis input, while Update reads that input, works out grounded, jump and glide state from short
 * raycasts, picks footstep clips by ground tag and sets the Animator's bools. Jump and JumpOut run
 * as handlers for Mobile_JumpInput events, which are subscribed in OnEnable. They share the
 * canJump, jumpOnce and spaceOnce flags with Update and with timed coroutines. When
 * canInvertGravity is set, a separate branch is used, and its ground checks and facing rotations
 * follow the sign of gravityScale. Many flags are static, so other scripts read and set movement,
 * death, box and camera state directly, and Start resets several of them on each scene load;
 * setting dead makes Update call Die, which plays its effects once and then reloads the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[AddComponentMenu("Scripts/Global/Player/PlayerBehaviour")]
public class PlayerBehaviour : MonoBehaviour {

	/// <summary>
	/// When true, Start moves the player to the saved checkpoint; Start clears it in certain scenes
	/// until that scene's PlayerPrefs flag equals 1.
	/// </summary>
	public bool listenCheckpoints;

	/// <summary>
	/// Selects the gravity-flip branch in Update, Jump and LateUpdate, and lets Start restore a
	/// saved gravity scale.
	/// </summary>
	public bool canInvertGravity;
	/// <summary>
	/// Start sets this to true only when gravityScale is exactly -1; it picks the ray direction in
	/// GroundedInverted and the jump direction in Jump.
	/// </summary>
	public static bool invertedGravity;

	/// <summary>
	/// Master switch: when false, FixedUpdate applies no movement, Jump does nothing, and Update
	/// zeroes the velocity unless notMovingButAnimating is set.
	/// </summary>
	public static bool canPlyMove;

	/// <summary>
	/// Polled every Update; while true, Update calls Die each frame and keeps canPlyMove false.
	/// </summary>
	public static  bool dead;
	/// <summary>
	/// Chooses the gib-spawning form of the normal death in Die; it has no effect when drownDeath
	/// is set.
	/// </summary>
	public static bool chaoticDeath;
	/// <summary>
	/// Takes priority in Die, giving the water sound and water particles instead of the normal
	/// death.
	/// </summary>
	public static bool drownDeath;

	/// <summary>
	/// Open while grounded and for 0.08 s after leaving the ground; a jump closes it.
	/// </summary>
	public static bool canJump;
	public static bool canGlide;

	public static bool isOnBox;
	public static GameObject boxBelow;

	/// <summary>
	/// Multiplied by horizontalInput and Time.deltaTime to form the target x velocity, e.g. input
	/// 1, speed 250 and a 0.02 s step give a target of 5.
	/// </summary>
	public float moveSpeed;

	/// <summary>
	/// Also restored from the otherworld checkpoint, and read by OnCollisionStay2D to pick the push
	/// direction.
	/// </summary>
	public float sideFacing; //1 = right, -1 = left

	private Rigidbody2D plyRB;

	/// <summary>
	/// Running state for Vector3.SmoothDamp; it must persist between FixedUpdate calls so the
	/// damping stays continuous.
	/// </summary>
	private Vector3 smoothDampVelocity = Vector3.zero;

	private Animator anim;
		/// <summary>
		/// Hash of the Animator state during which OnCollisionStay2D nudges the player along its
		/// facing.
		/// </summary>
		private int fallingStateAnim = Animator.StringToHash("ToDownJump000");

	/// <summary>
	/// Set when a jump starts so that ground rays still touching the floor just after takeoff keep
	/// the jump animation and do not reopen canJump; cleared when a ground ray misses.
	/// </summary>
	private bool turnOffRaycast;

	private LedgeChecker ledgeChecker;

	public bool gliding;

	private BoxCollider2D bxCol;
	/// <summary>
	/// Set by JumpOut or by a ray hit under the glider, and Update then ends the glide; Grounded
	/// clears it again.
	/// </summary>
	private bool stopGliding;

	/// <summary>
	/// Collider offset and size captured in Start, restored when gliding ends because gliding
	/// shrinks the box.
	/// </summary>
	private Vector2 bxColOffset;

	private Vector2 bxColSize;

	private bool checkLateUpdateVelocity;

	private LensFlare deathFlare;
	/// <summary>
	/// Guards Die so that sounds, particles, gibs and the reload happen only on the first call; the
	/// fade runs on every call.
	/// </summary>
	private bool dieOnce;
	public ParticleSystem deathParticles;
	public ParticleSystem waterDeathParticles;

	/// <summary>
	/// Grows while startFallTimer is set; LateUpdate zeroes it after a landing that came from a
	/// fall shorter than 1 s.
	/// </summary>
	private float fallTimer;
	private bool startFallTimer;

	/// <summary>
	/// Spawned at the player's position on a chaotic death.
	/// </summary>
	public GameObject gib1;
	public GameObject gib2;
	public GameObject gib3;
	public GameObject gib4;
	public GameObject gib5;
	public GameObject gib6;
	public GameObject gib7;


	/// <summary>
	/// When set and the player cannot move, Update still drives the air animations and does not
	/// zero the velocity.
	/// </summary>
	public static bool notMovingButAnimating;

	public static bool pickedUpObject;
	public static GameObject pickedObject;

	/// <summary>
	/// Set when nothing lies within 3 units below; cleared 2 s after ground comes back into range.
	/// </summary>
	public static bool cameraFollowY;

	/// <summary>
	/// Written by GroundedInverted; BoxCheck declares locals with the same names that hide these
	/// fields.
	/// </summary>
	private RaycastHit2D rayDown;
	private RaycastHit2D rayUp;

	private RaycastHit2D rayDownGliding;

	private RaycastHit2D rayMovingPlatform;

	[Header("Audio Objecti")]
	private AudioSource audio;
	/// <summary>
	/// Static copy so that the static DisablePlayerSound and EnablePlayerSound reach the source
	/// saved by the latest Start.
	/// </summary>
	private static AudioSource audioStatic;
	public  AudioClip grassWalkingAudio;
	public  AudioClip bonesWalkingAudio;
	public  AudioClip metalWalkingAudio;
	public  AudioClip woodWalkingAudio;
	public  AudioClip jumpAudio;
	public  AudioClip glidingAudio;
	public AudioClip deathAudio;
	public AudioClip waterDeathAudio;


	private Vector3 movingPlatformPreviousPos;
	private Vector3 movingPlatformNewPos; 
    private bool movingPlatformSetOldPosOnce = true;

	/// <summary>
	/// Copied from Mobile_AxisController.xAxis in Update, then read by FixedUpdate and the rotation
	/// checks.
	/// </summary>
	public static float horizontalInput;
	/// <summary>
	/// True from a jump until the button is released; it stops a glide from starting on the same
	/// press.
	/// </summary>
	private bool spaceOnce;
	/// <summary>
	/// Time spent off the ground; after 0.08 s, jumpTimerOnce locks canJump false until the player
	/// is grounded again.
	/// </summary>
	private float jumpTimer;
	private bool jumpTimerOnce;
	/// <summary>
	/// Blocks a second jump impulse until ResetJumpOnce clears it 0.7 s later or a fall is
	/// detected.
	/// </summary>
	private bool jumpOnce;



	/// <summary>
	/// While false, FixedUpdate clamps left input to zero and CheckRotation ignores left turns.
	/// </summary>
	public static bool canMoveLeft = true;

	/// <summary>
	/// Toggled by Move and DontMove; while false, FixedUpdate leaves the velocity alone.
	/// </summary>
	public static bool crawlCanMove = true; 




	private int times;

	/// <summary>
	/// Set from the ground's tag by CheckForGround; they choose the footstep clip.
	/// </summary>
	private bool walkingOnBones;
	private bool walkingOnMetal;
	private bool walkingOnWood;
    /// <summary>
    /// Recomputed each Update; false only in the first level once either ending script reports the
    /// wings torn off.
    /// </summary>
    private bool wingsAllowJump;
    /// <summary>
    /// Instance flag, separate from the static WindTurbine.insideTurbine; while set, gliding does
    /// not cap upward speed.
    /// </summary>
    public bool insideTurbine;

	/// <summary>
	/// Resets static flags left by the previous scene, caches components and the collider's
	/// original shape, then restores the checkpoint position and gravity when allowed.
	/// </summary>
	void Start () {
		pickedUpObject = false;
		isOnBox = false;
		dieOnce = true;
		dead = false;
		plyRB = GetComponent<Rigidbody2D> ();
		anim = transform.GetComponent<Animator> ();

		ledgeChecker = GetComponentInChildren<LedgeChecker> ();
		bxCol = GetComponent<BoxCollider2D> ();
		bxColOffset = bxCol.offset;
		bxColSize = bxCol.size;
		audio = GetComponent<AudioSource> ();
		audioStatic = audio;
		turnOffRaycast = false;
		canPlyMove = true;
		deathFlare = GetComponentInChildren<LensFlare> ();

		canJump = true;


		crawlCanMove = true;
		canMoveLeft = true;


		// In each of these scenes, checkpoints are ignored until the named PlayerPrefs flag equals
		// 1.
		if (SceneManager.GetActiveScene ().name == "ACT I - Level I" && PlayerPrefs.GetFloat ("NePustajIskakanjeVise") != 1) {
			listenCheckpoints = false;
		}

		if (SceneManager.GetActiveScene ().name == "ACT II - Level I" && PlayerPrefs.GetFloat ("NePustajIntroAnimacijuLevel2") != 1) {
			listenCheckpoints = false;
		}

		if (SceneManager.GetActiveScene ().name == "ACT I - Otherworld" && PlayerPrefs.GetFloat ("NePustajIntroAnimacijuOtherworldLevel1") != 1) {
			listenCheckpoints = false;
		}

		if (SceneManager.GetActiveScene ().name == "ACT II - Otherworld" && PlayerPrefs.GetFloat ("NePustajIntroAnimacijuOtherworldLevel2") != 1) {
			listenCheckpoints = false;
		}

		if (SceneManager.GetActiveScene ().name == "ACT III - Otherworld" && PlayerPrefs.GetFloat ("NePustajIntroAnimacijuOtherworldLevel3") != 1) {
			listenCheckpoints = false;
		}



		// Position
		if (listenCheckpoints) {
			if (SceneManager.GetActiveScene ().name == "ACT I - Otherworld" ||
			    SceneManager.GetActiveScene ().name == "ACT II - Otherworld" ||
			    SceneManager.GetActiveScene ().name == "ACT III - Otherworld") {
				transform.position = CheckpointsGeneralOtherworld.GetPositionFromPrefsOtherworld ();
				sideFacing = CheckpointsGeneralOtherworld.GetFacingSideFromPrefsOtherworld ();
				if (canInvertGravity) {
					plyRB.gravityScale = CheckpointsGeneralOtherworld.GetGravityFromPrefsOtherworld ();
					// A zero result is replaced by 1, so the player is never left without gravity.
					if (plyRB.gravityScale == 0) {
						plyRB.gravityScale = 1;
					}
				}
			} else {
				transform.position = CheckpointsGeneral.GetPositionFromPrefs ();
				if (canInvertGravity) {
					plyRB.gravityScale = CheckpointsGeneral.GetGravityFromPrefs ();
					if (plyRB.gravityScale == 0) {
						plyRB.gravityScale = 1;
					}
				}
			}
		}


		// Glide
		if (SceneManager.GetActiveScene ().name == "ACT I - Level I" && PlayerPrefs.GetFloat ("NePustajIntroAnimaciju") == 1f) {
			// Enabled at start only in this scene with its flag set; Update may grant gliding
			// later once the player is airborne.
			canGlide = true;
		} else {
			canGlide = false;
		}

		if (plyRB.gravityScale == -1) {
			invertedGravity = true;
		} else {
			invertedGravity = false;
		}



		chaoticDeath = false;
		drownDeath = false;
		dead = false;
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed player from
	/// receiving jump events.
	/// </summary>
	void OnEnable() {
		Mobile_JumpInput.JumpButtonPressed += Jump;
		Mobile_JumpInput.JumpButtonReleased += JumpOut;
	}

	void OnDisable() {
		Mobile_JumpInput.JumpButtonPressed -= Jump;
		Mobile_JumpInput.JumpButtonReleased -= JumpOut;
	}


	void FixedUpdate () {
		if (canPlyMove == false) {
			return;
		}

		if (crawlCanMove) {
			if (canMoveLeft) {
				// The y target equals the current y, so vertical motion is left to physics while x
				// eases in over a smooth time of 2.5 steps.
				plyRB.velocity = Vector3.SmoothDamp (plyRB.velocity,new Vector3 (horizontalInput * moveSpeed * Time.deltaTime, plyRB.velocity.y) , ref smoothDampVelocity, Time.deltaTime * 2.5f);
			} else {
				// While leftward movement is blocked, any left input gives a target of 0, so the
				// hero can only go right.
				plyRB.velocity = Vector3.SmoothDamp (plyRB.velocity,new Vector3 (Mathf.Max(horizontalInput * moveSpeed * Time.deltaTime, 0f), plyRB.velocity.y) , ref smoothDampVelocity, Time.deltaTime * 2.5f);
			}
		}
	}

	/// <summary>
	/// Jump-button handler: applies one 6.5 impulse when a jump is allowed, and otherwise may start
	/// a glide in the air.
	/// </summary>
	void Jump () {
		if (canPlyMove == false) {
			return;
		}

		if (!canInvertGravity) {
			if (canJump && wingsAllowJump) {

				// jumpOnce limits the impulse to one per 0.7 s, while the animation and sound
				// still restart.
				if (jumpOnce == false) {
					JumpSomething(6.5f);
					jumpOnce = true;
					StartCoroutine(ResetJumpOnce());
				}
				turnOffRaycast = true;
				anim.SetBool ("jumping", true);
				anim.SetBool ("jumpingDown", false);
				audio.clip = jumpAudio;
				audio.volume = 0.2f;
				audio.Play ();
				audio.loop = false;
				// Keeps the glide check below from firing on this same press.
				spaceOnce = true;
				canJump = false;
			}

			// A glide needs the player airborne or inside a wind turbine, gliding unlocked, no
			// carried object, and a fresh press.
			if (!Grounded () || WindTurbine.insideTurbine) {
				if (canGlide && !spaceOnce && !pickedUpObject) {
						gliding = true;
						stopGliding = false;
				}
			}
		} else {
			if (!invertedGravity) {
				if(canJump && wingsAllowJump) {
					if(jumpOnce == false) {
						JumpSomething(6.5f);
						jumpOnce = true;
						StartCoroutine(ResetJumpOnce());
					}
					turnOffRaycast = true;
					anim.SetBool ("jumping", true);
					anim.SetBool ("jumpingDown", false);
					audio.clip = jumpAudio;
					audio.volume = 0.2f;
					audio.Play ();
					audio.loop = false;
					spaceOnce = true;
					canJump = false;
				}
			} else {
					// With inverted gravity, only contact with the surface overhead is checked,
					// and the impulse is negative, pushing away from it.
					if (GroundedInverted () ) {
						if (jumpOnce == false) {
							JumpSomething(-6.5f);
							jumpOnce = true;
							StartCoroutine(ResetJumpOnce());
						}
						turnOffRaycast = true;
						anim.SetBool ("jumping", true);
						anim.SetBool ("jumpingDown", false);
						audio.clip = jumpAudio;
						audio.volume = 0.2f;
						audio.Play ();
						audio.loop = false;

					}
			}
		}
	}

	/// <summary>
	/// On button release, this allows a glide to start on the next press and asks Update to end any
	/// current glide.
	/// </summary>
	void JumpOut() {
		spaceOnce = false;
			stopGliding = true;
	}

	/// <summary>
	/// Records whether the player stands on a Box or PortalHandheld object; under inverted gravity
	/// it looks upward and skips the Grounded test. When the ray hits nothing, the previous values
	/// remain.
	/// </summary>
	private void BoxCheck() {
		RaycastHit2D rayDown = Physics2D.Raycast (transform.position, Vector2.down, 0.7f);
		RaycastHit2D rayUp = Physics2D.Raycast (transform.position, Vector2.up, 0.7f);

		if (!invertedGravity) {
			if (rayDown.collider != null) {
				if ((rayDown.collider.tag == "Box" || rayDown.collider.tag == "PortalHandheld") && Grounded ()) {
						isOnBox = true;
						boxBelow = rayDown.collider.gameObject;
				} else {
					isOnBox = false;
					boxBelow = null;
				}
			}
		} else {
			if (rayUp.collider != null) {
				if (rayUp.collider.tag == "Box" || rayUp.collider.tag == "PortalHandheld") {
					isOnBox = true;
					boxBelow = rayUp.collider.gameObject;
				} else {
					isOnBox = false;
					boxBelow = null;
				}
			}
		}
	}

	void Update () {


		// Vertical speed scaled by 4, e.g. 2.5 units/s downward gives 10.
		anim.SetFloat ("fallingVelocity",Mathf.Abs(plyRB.velocity.y) * 4);

		BoxCheck ();

		// With input locked, the air animations still follow the velocity; rising without ground
		// contact counts as jumping.
		if (notMovingButAnimating) {
			if (!canPlyMove) {
				if (Falling ()) {
					anim.SetBool ("jumpingDown", true);
					anim.SetBool ("jumping", false);
				}

				if (Grounded ()) {
					anim.SetBool ("jumpingDown", false);
					anim.SetBool ("jumping", false);
				}

				if (!Falling () && !Grounded ()) {
					anim.SetBool ("jumping", true);
				}
			}
		}



		// Die is called every frame while dead so its fade can continue; its one-time part is
		// guarded by dieOnce.
		if (dead) {
			Die ();
			canPlyMove = false;
		}



		if (canPlyMove == false) {
			anim.SetBool ("moving", false);

			// Sound stays enabled during death so the death clip can play.
			if (!dead) {
				DisablePlayerSound ();
			}

			if (!notMovingButAnimating) {
				plyRB.velocity = Vector2.zero;
			}
			return;
		}

		if (PauseGame.paused) {
			return;
		} 

		if (pickedUpObject) {
			canGlide = false;
		}
		horizontalInput = Mobile_AxisController.xAxis;
        // In this scene, jumping is disabled once either ending script reports the wings torn off.
        if(SceneManager.GetActiveScene().name == "ACT I - Level I") {
            if (EndingBehaviour.wingsTornOff || EndTalkAct1.wingsTornOff) {
                wingsAllowJump = false;
            } else {
                wingsAllowJump = true;
            }
        } else {
            wingsAllowJump = true;
        }



		if (!canInvertGravity) {

			CheckToFollowY ();


			// For 0.08 s after leaving the ground a jump is still allowed and gliding is not;
			// after that, jumping closes and gliding opens, in this scene only if its flag is set.
			if (!Grounded ()) {
				if (!jumpTimerOnce) {
					canGlide = false;
					canJump = true; 
					jumpTimer += Time.deltaTime;
					if (jumpTimer >= 0.08f) {
						jumpTimerOnce = true; 
						canJump = false;
						jumpTimer = 0;
					}
				} else {
					canJump = false;
					if(SceneManager.GetActiveScene().name == "ACT I - Level I") {
						if(PlayerPrefs.GetFloat("NePustajIntroAnimaciju") == 1) {
							canGlide = true;
						}
					} else {
						canGlide = true;
					}
				}

				if (Falling ()) {
					anim.SetBool ("jumpingDown", true);
				}
			}
			if (Grounded ()) {
				// While turnOffRaycast is set, canJump stays closed until a ground ray first
				// misses.
				if(turnOffRaycast == false) {
					canJump = true;
				}
				jumpTimerOnce = false;
			}



			if (WindTurbine.insideTurbine && !gliding) {
				anim.SetBool ("jumpingDown", true);
			}



			// Gliding caps any rise to a slight fall unless the player is inside a turbine, lowers
			// gravity to 0.1 unless DoNotBumpIntoLedge.bumpingLedge is set, and shrinks the
			// collider.
			if (gliding && !stopGliding ) {
				if (plyRB.velocity.y > 0 && !insideTurbine) {
					plyRB.velocity = new Vector2 (plyRB.velocity.x, -0.1f);
				}

				if (!DoNotBumpIntoLedge.bumpingLedge) {
					plyRB.gravityScale = 0.1f;
				}
				anim.SetBool ("gliding", true);
				anim.SetBool ("jumpingDown", false);

				// Any collider within 0.7 units below ends the glide.
				rayDownGliding = Physics2D.Raycast (transform.position, Vector2.down, 0.7f);
				if (rayDownGliding.collider != null) {
					stopGliding = true;
				}


				bxCol.offset = new Vector2 (0, -1.34f);
				bxCol.size = new Vector2 (1.02f, 0.5f);
				if (!audio.isPlaying) {
					audio.clip = glidingAudio;
					audio.Play ();
					audio.volume = 0.8f;
					audio.loop = true;
				}
			}
			// A keyboard or joystick release also ends the glide, restoring gravity 1 and the
			// collider and stopping only the gliding clip.
			if (stopGliding || Input.GetKeyUp (KeyCode.Space) || Input.GetKeyUp (KeyCode.JoystickButton0) || Grounded ()) {
				anim.SetBool ("gliding", false);
				gliding = false;
				plyRB.gravityScale = 1;
				bxCol.offset = bxColOffset;
				bxCol.size = bxColSize;
				if (audio.isPlaying) {
					if (audio.clip == glidingAudio) {
						audio.Stop ();
					}
				}
			}




			CheckRotation ();
			// The footstep clip follows the tag recorded by CheckForGround; the per-surface volume
			// is applied only when the saved AudioVolume is not 0.
			if (horizontalInput != 0 && Grounded ()) {

				anim.SetBool ("moving", true);

				if (walkingOnBones) {
					audio.clip = bonesWalkingAudio;
					if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
						audio.volume = 0.1f;
					}
				} else if (walkingOnMetal) {
					audio.clip = metalWalkingAudio;
					if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
						audio.volume = 0.05f;
					}
				} else if(walkingOnWood) {
					audio.clip = woodWalkingAudio;
					if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
						audio.volume = 0.1f;
					}
				} else {
					audio.clip = grassWalkingAudio;
					if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
						audio.volume = 0.1f;
					}
				}
				if (!audio.isPlaying) {
					audio.Play ();
					audio.volume = 0.1f;
					audio.loop = true;
				}
			} else {
				anim.SetBool ("moving", false);
				// Only footstep clips are stopped, so jump and glide sounds can finish.
				if(audio.clip == grassWalkingAudio || audio.clip == metalWalkingAudio || audio.clip == bonesWalkingAudio || audio.clip == woodWalkingAudio) {
					if (audio.isPlaying) {
						audio.Stop (); 
						audio.clip = null;
					}
				}
			}

			// Landing stops fall timing and flags LateUpdate to check the fall length.
			if (Grounded ()) {
				checkLateUpdateVelocity = true;
				startFallTimer = false;
				anim.SetBool ("jumpingDown", false);
			}

			if (startFallTimer) {
				fallTimer += Time.deltaTime;
			}
		} else {
			// Same jump window, rotation and footsteps as the normal branch, but grounding comes
			// from GroundedInverted and falls from FallingInverted; gliding physics and camera
			// follow are not handled here.
			if (!invertedGravity) {

				if (!GroundedInverted ()) {
					if (!jumpTimerOnce) {
						canGlide = false;
						canJump = true; 
						jumpTimer += Time.deltaTime;
						if (jumpTimer >= 0.08f) {
							jumpTimerOnce = true; 
							canJump = false;
							jumpTimer = 0;
						}
					} else {
						canJump = false;
                        canGlide = true;
					}
				}
				if (GroundedInverted ()) {
					if(turnOffRaycast == false) {
						canJump = true;
					}
					jumpTimerOnce = false;
				}



				CheckRotationInverted ();
				if (horizontalInput != 0 && GroundedInverted ()) {

					anim.SetBool ("moving", true);

					if (walkingOnBones) {
						audio.clip = bonesWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.1f;
						}
					} else if (walkingOnMetal) {
						audio.clip = metalWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.05f;
						}
					} else if(walkingOnWood) {
						audio.clip = woodWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.1f;
						}
					} else {
						audio.clip = grassWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.1f;
						}
					}
					if (!audio.isPlaying) {
						audio.Play ();
						audio.loop = true;
					}
				} else {
					anim.SetBool ("moving", false);
					if(audio.clip == grassWalkingAudio || audio.clip == metalWalkingAudio || audio.clip == bonesWalkingAudio || audio.clip == woodWalkingAudio) {
						if (audio.isPlaying) {
							audio.Stop (); 
							audio.clip = null;
						}
					}
				}

				FallingInverted ();
				if (GroundedInverted ()) {
					checkLateUpdateVelocity = true;
					anim.SetBool ("jumpingDown", false);
				}

			} else {
				// Gravity is inverted: the logic is the same, and landing also clears the jump
				// animation unless a jump has just started.
				if (!GroundedInverted ()) {
					if (!jumpTimerOnce) {
						canGlide = false;
						canJump = true; 
						jumpTimer += Time.deltaTime;
						if (jumpTimer >= 0.08f) {
							jumpTimerOnce = true; 
							canJump = false;
							jumpTimer = 0;
						}
					} else {
						canJump = false;
						canGlide = true;
					}
				}
				if (GroundedInverted ()) {
					if(turnOffRaycast == false) {
						canJump = true;
					}
					jumpTimerOnce = false;
				}



				CheckRotationInverted ();
				if (horizontalInput != 0 && GroundedInverted ()) {

					anim.SetBool ("moving", true);

					if (walkingOnBones) {
						audio.clip = bonesWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.1f;
						}
					} else if (walkingOnMetal) {
						audio.clip = metalWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.05f;
						}
					} else if(walkingOnWood) {
						audio.clip = woodWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.1f;
						}
					} else {
						audio.clip = grassWalkingAudio;
						if (PlayerPrefs.GetInt ("AudioVolume") != 0) {
							audio.volume = 0.1f;
						}
					}
					if (!audio.isPlaying) {
						audio.Play ();
						audio.loop = true;
					}
				} else {
					anim.SetBool ("moving", false);
					if(audio.clip == grassWalkingAudio || audio.clip == metalWalkingAudio || audio.clip == bonesWalkingAudio || audio.clip == woodWalkingAudio) {
						if (audio.isPlaying) {
							audio.Stop (); 
							audio.clip = null;
						}
					}
				}

				FallingInverted ();
				if (GroundedInverted ()) {
					if (turnOffRaycast == false) {
						anim.SetBool ("jumping", false);
					} 
					anim.SetBool ("jumpingDown", false);
				}


			}
		}
	}

	/// <summary>
	/// After a normal-gravity landing, resets fallTimer when the fall took less than 1 s.
	/// </summary>
	void LateUpdate() {
		if (!canInvertGravity) {
			if (checkLateUpdateVelocity) {
				if (fallTimer >= 1) {
				} else {
					fallTimer = 0;
				}
				checkLateUpdateVelocity = false;
			}
		}
	}



	/// <summary>
	/// The one-time part locks movement, disables the collider, makes the body kinematic, saves
	/// PlayerDied as 1, plays a drown or normal death and schedules the reload; the fade below runs
	/// on every call.
	/// </summary>
	public void Die() {
		if (dieOnce) {
			canPlyMove = false;
			GetComponent<BoxCollider2D> ().enabled = false;
			PlayerPrefs.SetInt ("PlayerDied", 1);
		    GetComponent<Rigidbody2D> ().isKinematic = true;

		    if (drownDeath) {

                canPlyMove = false;

                audio.clip = waterDeathAudio;
                audio.Play();
                audio.volume = 0.1f;
                audio.loop = false;

                waterDeathParticles.Emit (500);

            } else {

                audio.clip = deathAudio;
                audio.Play();
                audio.volume = 0.1f;
                audio.loop = false;

                deathParticles.Emit(30);

                if (chaoticDeath) {
                    Instantiate(gib1, transform.position, Quaternion.identity);
                    Instantiate(gib2, transform.position, Quaternion.identity);
                    Instantiate(gib3, transform.position, Quaternion.identity);
                    Instantiate(gib4, transform.position, Quaternion.identity);
                    Instantiate(gib5, transform.position, Quaternion.identity);
                    Instantiate(gib6, transform.position, Quaternion.identity);
                    Instantiate(gib7, transform.position, Quaternion.identity);
                }
            }
            StartCoroutine (Reload ());
            dieOnce = false;
		}


		// Each call moves the sprite colour a fraction Time.deltaTime*22 toward transparent white,
		// e.g. about 37% per frame at 60 fps.
		GetComponent<SpriteRenderer> ().color = Color.Lerp (GetComponent<SpriteRenderer> ().color, new Color32 (255, 255, 255, 0), Time.deltaTime * 22);

		// The flare brightens toward 0.7 while its colour fades to transparent black at a rate of
		// Time.deltaTime*2.
		deathFlare.brightness = Mathf.Lerp (deathFlare.brightness, 0.7f, Time.deltaTime * 2);
		deathFlare.color = Color.Lerp (deathFlare.color, new Color32 (0, 0, 0, 0), Time.deltaTime * 2);

	}

	/// <summary>
	/// After 1.5 s, reloads the current level through AutoFade with a black fade.
	/// </summary>
	IEnumerator Reload() {
		yield return new WaitForSeconds (1.5f);
		AutoFade.LoadLevel(Application.loadedLevel, 1 , 1, Color.black);
	}

	IEnumerator DestroyPlayer () {
		yield return new WaitForSeconds (2f);
		Destroy(this.gameObject);
	}




	/// <summary>
	/// Faces left by turning 180° about Y; a left input is ignored while leftward movement is
	/// blocked, and zero input keeps the last facing.
	/// </summary>
	private void CheckRotation() {
		if (horizontalInput < 0 && canMoveLeft) {
			ledgeChecker.sideFacing = -1;
			sideFacing = -1f;
			transform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 0));
		} else if (horizontalInput > 0) {
			ledgeChecker.sideFacing = 1;
			sideFacing = 1f;
			transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Any downward velocity counts as falling; outside a glide this starts the fall timer and
	/// inside one it resets it, and both cases reopen jumpOnce.
	/// </summary>
	private bool Falling() {
			if (plyRB.velocity.y < 0) {
				if(!gliding) {
					anim.SetBool ("jumpingDown", true);
					startFallTimer = true;
				} else {
					startFallTimer = false;
					fallTimer = 0;
					anim.SetBool ("jumpingDown", false);
				}
				jumpOnce = false;
				return true;
			}
				return false;
	}

    /// <summary>
    /// Casts a 0.7-unit ray downward from the centre; hits on the Box layer do not count. Besides
    /// returning the result, a hit records the ground tag, sets the animations and clears
    /// stopGliding, while a miss clears turnOffRaycast, so each call of this method changes state.
    /// </summary>
    public bool Grounded() {
		RaycastHit2D ray = Physics2D.Raycast (transform.position, Vector2.down, 0.7f);
		if (ray.collider != null && ray.collider.gameObject.layer != LayerMask.NameToLayer ("Box")) {
				CheckForGround (ray);
				if (turnOffRaycast) {
					anim.SetBool ("jumping", true);
				} else {
					anim.SetBool ("gliding", false);
					anim.SetBool ("jumping", false);
					anim.SetBool ("jumpingDown", false);
				}
				stopGliding = false;
			return true;
		} else {
			turnOffRaycast = false;
		}

			return false;
	}

	public void JumpSomething(float howMuch) {
		AddVelocityUpward (howMuch);
	}

	/// <summary>
	/// The impulse is scaled by mass so the vertical speed changes by howMuch, e.g. 6.5 units/s; x
	/// gets an extra impulse of one twentieth of its current speed.
	/// </summary>
	public void AddVelocityUpward(float howMuch) {
		anim.SetBool ("jumping", true);
		Vector2 velocity = new Vector2 (plyRB.velocity.x / 20, howMuch * plyRB.mass);
		plyRB.AddForce (velocity, ForceMode2D.Impulse);
	}

	private IEnumerator TurnOffRaycast() {
		yield return new WaitForSeconds(0.5f);
		turnOffRaycast = false;
	}

	/// <summary>
	/// Passes the end of the climb animation on to the child LedgeChecker.
	/// </summary>
	void ClimbAnimationEnded() {
		ledgeChecker.ClimbAnimationEnded ();
	}

	void StartedFallingOffLedge() {

	}

	private IEnumerator ResetBoxCollider(Vector2 previousOffset) {
		yield return new WaitForSeconds (0.2f);
		bxCol.offset = previousOffset;
	}




	/// <summary>
	/// Skipped while ChangeGravityUpDown.dontRotatePly is set. Under negative gravity the sprite is
	/// flipped 180° about Z and the Y flip swaps, so left is (0,0,180) and right is (0,180,180);
	/// zero input reapplies the stored facing.
	/// </summary>
	private void CheckRotationInverted() {
		if(ChangeGravityUpDown.dontRotatePly){
			return;
		}


		if (plyRB.gravityScale >= 0) {
			if (horizontalInput < 0) {
				ledgeChecker.sideFacing = -1;
				sideFacing = -1f;
				transform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 0));
			} else if (horizontalInput > 0) {
				ledgeChecker.sideFacing = 1;
				sideFacing = 1f;
				transform.rotation = Quaternion.Euler (new Vector3 (0, 0f, 0));
			} else if (horizontalInput == 0) {
				if (sideFacing == -1f) {
					transform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 0));
				} else {
					transform.rotation = Quaternion.Euler (new Vector3 (0, 0f, 0));
				}
			} 
		} else {
			if (horizontalInput < 0) {
				ledgeChecker.sideFacing = -1;
				sideFacing = -1f;
				transform.rotation = Quaternion.Euler (new Vector3 (0, 0f, 180f));
			} else if (horizontalInput > 0) {
				ledgeChecker.sideFacing = 1;
				sideFacing = 1f;
				transform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 180f));
			} else if (horizontalInput == 0) {
				if (sideFacing == -1f) {
					transform.rotation = Quaternion.Euler (new Vector3 (0, 0f, 180f));
				} else {
					transform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 180f));
				}
			} 
		}
	}

	/// <summary>
	/// Falling means moving along gravity: negative y when the scale is 0 or more, and positive y
	/// when it is negative.
	/// </summary>
	private bool FallingInverted() {
		if (plyRB.gravityScale >= 0) {
			if (plyRB.velocity.y < 0) {
				anim.SetBool ("jumping", false);
				anim.SetBool ("jumpingDown", true);
				jumpOnce = false;
				return true;
			}
			return false;
		} else {
			if (plyRB.velocity.y > 0) {
				anim.SetBool ("jumping", false);
				anim.SetBool ("jumpingDown", true);
				jumpOnce = false;
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Casts a 0.2 ray downward from 0.5 below the centre, or under inverted gravity upward from
	/// 0.5 above it; a hit counts as ground with the same animation side effects as Grounded, but
	/// without the Box-layer filter or the stopGliding reset.
	/// </summary>
	public bool GroundedInverted() {
		if (!invertedGravity) {
			rayDown = Physics2D.Raycast (transform.position - new Vector3 (0, 0.5f, 0), Vector2.down, 0.2f);
			rayUp = Physics2D.Raycast (transform.position - new Vector3 (0, 0.5f, 0), Vector2.down, 0f);

			if (rayDown.collider != null) {
				CheckForGround (rayDown);
				if (turnOffRaycast) {
					anim.SetBool ("jumping", true);
				} else {
					anim.SetBool ("gliding", false);
					anim.SetBool ("jumping", false);
					anim.SetBool ("jumpingDown", false);
				}
				return true;
			} else {
				turnOffRaycast = false;
			}

			return false;
		} else {
			rayUp = Physics2D.Raycast (transform.position + new Vector3 (0, 0.5f, 0), -Vector2.down, 0.2f);
			rayDown = Physics2D.Raycast (transform.position + new Vector3 (0, 0.5f, 0), -Vector2.down, 0f);

			if (rayUp.collider != null) {
				CheckForGround (rayUp);
				if (turnOffRaycast) {
					anim.SetBool ("jumping", true);
				} else {
					anim.SetBool ("gliding", false);
					anim.SetBool ("jumping", false);
					anim.SetBool ("jumpingDown", false);
				}
				return true;
			} else {
				turnOffRaycast = false;
			}

			return false;
		}
	}


	/// <summary>
	/// While the Animator is in the falling state and the player touches something, an impulse of 2
	/// times deltaTime pushes it along its facing, e.g. 0.04 with a 0.02 s physics step.
	/// </summary>
	void OnCollisionStay2D(Collision2D col) {
		if (anim.GetCurrentAnimatorStateInfo (0).shortNameHash == fallingStateAnim) {
			if (sideFacing == 1) {
				plyRB.AddForce (Vector2.right * Time.deltaTime * 2, ForceMode2D.Impulse);
			} else {
				plyRB.AddForce (Vector2.left * Time.deltaTime * 2, ForceMode2D.Impulse);
			}
		}
	}


	/// <summary>
	/// Ground coming back into range starts a coroutine that clears the flag 2 s later; a new
	/// coroutine starts on each frame until the flag drops.
	/// </summary>
	private void CheckToFollowY() {
        if( Physics2D.Raycast(transform.position, Vector2.down, 3f).collider == null) {
            cameraFollowY = true;
        } else if(cameraFollowY) {
            StartCoroutine(ResetCamFollowY());
        } else {
            cameraFollowY = false;
        }
	}

	private IEnumerator ResetCamFollowY() {
		yield return new WaitForSeconds (2f);
		cameraFollowY = false;
	}


	/// <summary>
	/// Raises resetAll for 0.5 s while clearing the state bools.
	/// </summary>
	public void ResetPlayerAnimations() {
		anim.SetBool ("resetAll", true);
		anim.SetBool ("moving", false);
		anim.SetBool ("jumping", false);
		anim.SetBool ("gliding", false);
		anim.SetBool ("jumpingDown", false);
		StartCoroutine (ResetAnimator ());
	}

	private IEnumerator ResetAnimator() {
		yield return new WaitForSeconds (0.5f);
		anim.SetBool ("resetAll", false);
	}


	/// <summary>
	/// Restores the collider shape saved in Start, undoing the glide shape.
	/// </summary>
	public void ResetPlayerColliderFromGliding() {
		bxCol.offset = bxColOffset;
		bxCol.size = bxColSize;
	}




	/// <summary>
	/// Requires a player to have run Start; otherwise audioStatic is null and this throws.
	/// </summary>
	public static void DisablePlayerSound() {
		audioStatic.enabled = false;
	}

	public static void EnablePlayerSound() {
		audioStatic.enabled = true;
	}

    /// <summary>
    /// Moves the transform directly, without going through the rigidbody.
    /// </summary>
    public void MovePlyByX(float amount) {
        transform.position += new Vector3(amount, 0, 0);
    }

	/// <summary>
	/// Re-enables crawling; when left is blocked, it also sets a small rightward velocity of 0.65
	/// and zero vertical speed.
	/// </summary>
	public void Move(){
		crawlCanMove = true;
		if (canMoveLeft == false) {
			plyRB.velocity = new Vector2 (0.65f, 0);
		}
	}

	public void DontMove(){
		crawlCanMove = false;
	}




	/// <summary>
	/// BossPlatform counts as metal, and any tag not listed counts as grass.
	/// </summary>
	private void CheckForGround(RaycastHit2D ray) {

		if (ray.collider.gameObject.tag == "Bones") {
			walkingOnBones = true;
			walkingOnMetal = false;
			walkingOnWood = false;
		} else if (ray.collider.gameObject.tag == "Metal" || ray.collider.gameObject.tag == "BossPlatform") {
			walkingOnBones = false;
			walkingOnMetal = true;
			walkingOnWood = false;
		} else if (ray.collider.gameObject.tag == "Wood") {
			walkingOnBones = false;
			walkingOnMetal = false;
			walkingOnWood = true;
		} else {
			walkingOnBones = false;
			walkingOnMetal = false;
			walkingOnWood = false;
		}
	}





	/// <summary>
	/// The Interphase scene uses its own ledge checker class.
	/// </summary>
	public void SetLedgeCheckerCanClimb () {
		if (SceneManager.GetActiveScene ().name == "ACT I - Interphase") {
			LedgeCheckerInterphaseI.SetCanClimb ();
		} else {
			LedgeChecker.SetCanClimb ();
		}
	}

	/// <summary>
	/// After 0.7 s, allows the jump impulse again, and reopens canJump only if the player is
	/// grounded at that moment.
	/// </summary>
	private IEnumerator ResetJumpOnce() {
		yield return new WaitForSeconds (0.7f);
		jumpOnce = false;
		if (Grounded ()) {
			canJump = true;
		}
	}
}
