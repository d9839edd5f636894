using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Trieda Mobile_PlayerBehaviour sluzi na chovanie hraca v jeho najzakladnejsej forme bez specialnych schopnosti.
/// </summary>
public class Mobile_PlayerBehaviour : MonoBehaviour {

	//premenne
	public bool listenCheckpoints;
	public bool canInvertGravity;
	public static bool canMoveLeft = true;
	public static bool crawlCanMove = true; 
	public static bool invertedGravity;
	public static bool canPlyMove;
	public static bool dead;
	public static bool chaoticDeath;
	public static bool drownDeath;
	public static bool canJump;
	public static bool canGlide;
	public static bool isOnBox;
	public static GameObject boxBelow;
	public float moveSpeed;
	public float sideFacing; //-1 je dolava, 1 je doprava
	private Vector3 smoothDampVelocity = Vector3.zero;
	private Rigidbody2D plyRB;
	private Animator anim;
	private bool turnOffRaycast;
	private LedgeChecker ledgeChecker;
	public bool gliding;
	private BoxCollider2D bxCol;
	private int fallingStateAnim = Animator.StringToHash("ToDownJump000");
	private bool stopGliding;
	private Vector2 bxColOffset;
	private Vector2 bxColSize;
	private bool checkLateUpdateVelocity;
	private LensFlare deathFlare;
	private bool dieOnce;
	public ParticleSystem deathParticles;
	public ParticleSystem waterDeathParticles;
	private float fallTimer;
	private bool startFallTimer;
	public GameObject gib1, gib2, gib3, gib4, gib5, gib6, gib7; //gibs pri pade
	public static bool notMovingButAnimating;
	public static bool pickedUpObject;
	public static GameObject pickedObject;
	public static bool cameraFollowY;
	private RaycastHit2D rayDown;
	private RaycastHit2D rayUp;
	private RaycastHit2D rayDownGliding;
	private RaycastHit2D rayMovingPlatform;

	//Audio
	[Header("Audio Objecti")]
	private new AudioSource audio;
	private static AudioSource audioStatic;
	public AudioClip grassWalkingAudio;
	public AudioClip bonesWalkingAudio;
	public AudioClip metalWalkingAudio;
	public AudioClip woodWalkingAudio;
	public AudioClip jumpAudio;
	public AudioClip glidingAudio;
	public AudioClip deathAudio;
	public AudioClip waterDeathAudio;

	//movingPlatformVector
	private bool movingPlatformSetOldPosOnce = true;
	private Vector3 movingPlatformPreviousPos;
	private Vector3 movingPlatformNewPos;
	public static float horizontalInput;

	//Premenne pre skakanie
	private bool spaceOnce;
	private float jumpTimer;
	private bool jumpTimerOnce;
	private bool jumpOnce;
	private int times;

	//kazda schopnost je zvlast v jej case
	private bool walkingOnBones, walkingOnMetal, walkingOnWood;
	private bool wingsAllowJump;
	public bool insideTurbine;

	//start
	void Start() {
		PlayerBehaviour.pickedUpObject = false;
		isOnBox = false;
		dieOnce = true;
		PlayerBehaviour.dead = false;
		plyRB = GetComponent<Rigidbody2D> ();
		anim = transform.GetComponent<Animator>();
		ledgeChecker = GetComponentInChildren<LedgeChecker>();
		bxCol = GetComponent<BoxCollider2D>();
		bxColOffset = bxCol.offset;
		bxColSize = bxCol.size;
		audio = GetComponent<AudioSource>();
		audioStatic = audio;
		turnOffRaycast = false;
		canPlyMove = true;
		deathFlare = GetComponentInChildren<LensFlare>();
		canJump = true;
		crawlCanMove = true;
		canMoveLeft = true;


		//ponastavuje checkpointy a pozicie hraca
		if(SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("NePustajIskakanjeVise") != 1) {
			listenCheckpoints = false;
		}

		if(SceneManager.GetActiveScene().name == "ACT II - Level I" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuLevel2") != 1) {
			listenCheckpoints = false;
		}

		//zakladne levele akt 2 otherworld
		if(SceneManager.GetActiveScene().name == "ACT I - Otherworld" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1){
			listenCheckpoints = false;
		}

		if(SceneManager.GetActiveScene().name == "ACT II - Otherworld" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") !=1){
			listenCheckpoints = false;
		}

		if(SceneManager.GetActiveScene().name == "ACT III - Otherworld" && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1){
			listenCheckpoints = false;
		}

		if(listenCheckpoints) {

			//akt 2 otherworld
			if(SceneManager.GetActiveScene().name == "ACT I - Otherworld" || SceneManager.GetActiveScene().name == "ACT II - Otherworld" || SceneManager.GetActiveScene().name == "ACT III - Otherworld") {
				transform.position = CheckpointsGeneralOtherworld.GetPositionFromPrefsOtherworld();
				sideFacing = CheckpointsGeneralOtherworld.GetFacingSideFromPrefsOtherworld();

				//ak mozeme invertovat gravitaciu pren.
				//ova metoda sluzi aby sme unmrtvili hraca po tom co zomrel ked
				//vystupaval v pozadi hry.
				if(canInvertGravity) {
					// Saved gravity is used only where gravity can be inverted; a stored 0 becomes
					// 1 so the player never floats.
					plyRB.gravityScale = CheckpointsGeneralOtherworld.GetGravityFromPrefsOtherworld();
					if(plyRB.gravityScale == 0f) {
						plyRB.gravityScale = 1f;
					}
				}

			} else {

				transform.position = CheckpointsGeneral.GetPositionFromPrefs();
				
				//ak mozeme invert. gravitaciu...
				if(canInvertGravity) {
					plyRB.gravityScale = CheckpointsGeneral.GetGravityFromPrefs();
					if(plyRB.gravityScale == 0f) {
						plyRB.gravityScale = 1f;
					}
				}

			}

		}
		

		//unmrtvovacka
		if(SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("NePustajIntroAnimaciju") == 1) {
			canGlide = true;
		} else {
			canGlide = false;
		}

		// invertedGravity comes only from an exact -1 scale, so other negative values count as
		// normal here.
		if(plyRB.gravityScale == -1) {
			invertedGravity = true;
		} else {
			invertedGravity = false;
		}
		PlayerBehaviour.chaoticDeath = false;
		PlayerBehaviour.drownDeath = false;
		PlayerBehaviour.dead = false;
	}

	//onenable
	void OnEnable() {
		Mobile_JumpInput.JumpButtonPressed += Jump;
		Mobile_JumpInput.JumpButtonReleased += JumpOut;
	}

	//ondisable
	void OnDisable() {
		Mobile_JumpInput.JumpButtonPressed -= Jump;
		Mobile_JumpInput.JumpButtonReleased -= JumpOut;
	}

	//fixedupdate -- svacsinou sluzi na fyzikalnu interakciu s telesami v hre.
	void FixedUpdate() {
		
		// Returning here leaves smoothDampVelocity as it was, so the smoothing resumes from its old
		// state when movement comes back.
		if(!canPlyMove) {
			return;
		}

		if(crawlCanMove) {
			if(canMoveLeft) {
				// SmoothDamp eases the current velocity toward the target over about 2.5 frames;
				// the target x is horizontalInput * moveSpeed * Time.deltaTime, so moveSpeed is
				// scaled by the step time (e.g. 1 * 200 * 0.02 = 4 units/s) while the vertical
				// velocity passes through unchanged.
				plyRB.velocity = Vector3.SmoothDamp(plyRB.velocity, new Vector3(horizontalInput * moveSpeed * Time.deltaTime, plyRB.velocity.y), ref smoothDampVelocity, Time.deltaTime * 2.5f);
			} else {
				// While canMoveLeft is false the target x is kept at 0 or above, so any left
				// input stops the player.
				plyRB.velocity = Vector3.SmoothDamp(plyRB.velocity, new Vector3(Mathf.Max(horizontalInput * moveSpeed * Time.deltaTime, 0f), plyRB.velocity.y), ref smoothDampVelocity, Time.deltaTime * 2.5f);
			}
		}
	}

	//vola sa ked sa zadava archytnutie skakania v mobile_jumpinput scripte!
	void Jump() {

		//normalna gravitacia
		if(!canInvertGravity) {

			// wingsAllowJump is false only in "ACT I - Level I" once the wings have been torn off, so no
			// jump starts there after that point.
			if(canJump && wingsAllowJump) {

				//skakanie
				if(!jumpOnce) {
					JumpSomething(6.5f);
					jumpOnce = true;
					StartCoroutine(ResetJumpOnce());
				}
				
				//muzika
				turnOffRaycast = true;
				anim.SetBool("jumping", true);
				anim.SetBool("jumpingDown", false);
				audio.clip = jumpAudio;
				audio.volume = 0.2f;
				audio.Play();
				audio.loop = false;
				
				// spaceOnce blocks gliding during the same press that started the jump; JumpOut
				// clears it, so gliding needs a second press while in the air.
				spaceOnce = true;
				canJump = false;
			}
			
			// Only this branch of Jump can start a glide; the two gravity-switching branches never
			// set gliding.
			if(!Grounded() || WindTurbine.insideTurbine) {
				
				if(canGlide && !spaceOnce && !PlayerBehaviour.pickedUpObject) {
					gliding = true;
					stopGliding = false;
				}
			}

		} else if(!invertedGravity) { //normalna
			
			if(canJump && wingsAllowJump) {

				//skakanie
				if(!jumpOnce) {
					JumpSomething(6.5f);
					jumpOnce = true;
					StartCoroutine(ResetJumpOnce());
				}
				
				//animacia
				turnOffRaycast = true;
				anim.SetBool("jumping", true);
				anim.SetBool("jumpingDown", false);

				//muzika
				audio.clip = jumpAudio;
				audio.volume = 0.2f;
				audio.Play();
				audio.loop = false;
				
				spaceOnce = true;
				canJump = false;
			}

		} else { //ak so zapornou gravitaciou

			// With inverted gravity canJump is not checked, only the ceiling ray; the impulse is
			// negative so that the jump points downward.
			if(GroundedInverted()) {
							
				//skakanie
				if(!jumpOnce) {
					JumpSomething(-6.5f);
					jumpOnce = true;
					StartCoroutine(ResetJumpOnce());
				}

				//animacia
				turnOffRaycast = true;
				anim.SetBool("jumping", true);
				anim.SetBool("jumpingDown", false);

				//muzika
				audio.clip = jumpAudio;
				audio.volume = 0.2f;
				audio.Play();
				audio.loop = false;
			}
			
		}
	}

	//vola sa ked si hrac pusti skakanie -- v inpute
	void JumpOut() {
		// Releasing the button ends any glide on the next Update through stopGliding.
		spaceOnce = false;
		stopGliding = true;
	}

	//sluzi na sledovanie krabic a ci hrac stoji na box-e
	private void BoxCheck() {
		// Both rays start at the player's centre and reach 0.7 units; if the relevant ray hits
		// nothing, isOnBox and boxBelow keep their last values.
		RaycastHit2D rayDown = Physics2D.Raycast(transform.position, Vector2.down, 0.7f);
		RaycastHit2D rayUp = Physics2D.Raycast(transform.position, Vector2.up, 0.7f);

		if(!invertedGravity) {
			if(rayDown.collider != null) {
				// For normal gravity Grounded must also be true, and it ignores colliders on the
				// "Box" layer, so this holds only when the box is tagged "Box" or "PortalHandheld"
				// but not on that layer.
				if((rayDown.collider.tag == "Box" || rayDown.collider.tag == "PortalHandheld") && Grounded()) {
					isOnBox = true;
					boxBelow = rayDown.collider.gameObject;
				} else {
					isOnBox = false;
					boxBelow = null;
				}
			}
		} else {
			if(rayUp.collider != null) {
				if(rayUp.collider.tag == "Box" || rayUp.collider.tag == "PortalHandheld") {
					isOnBox = true;
					boxBelow = rayUp.collider.gameObject;
				} else {
					isOnBox = false;
					boxBelow = null;
				}
			}
		}
	}

	//update
	void Update() {

		//input
		horizontalInput = Mobile_AxisController.xAxis;

		// Scaled by 4 so the animator gets speed rather than direction; e.g. a fall at -2.5
		// units/s sends 10.
		anim.SetFloat("fallingVelocity", Mathf.Abs(plyRB.velocity.y) * 4);

		//sleduj ci sa hrac nachadza na krabici alebo na nom hra rolu
		BoxCheck();

		//hra rolu
		if(PlayerBehaviour.notMovingButAnimating && !canPlyMove) {
			if(Falling()) {
				anim.SetBool("jumpingDown", true);
				anim.SetBool("jumping", false);
			}
			if(Grounded()) {
				anim.SetBool("jumpingDown", false);
				anim.SetBool("jumping", false);
			}
			if(!Falling() && !Grounded()) {
				anim.SetBool("jumping", true);
			}
		}

		//ak hrac zomrel...
		if(PlayerBehaviour.dead) {
			Die();
			canPlyMove = false;
		}

		//ak sa nemoze hybat...
		if(!canPlyMove) {

			//zastav animaciu pohybu
			anim.SetBool("moving", false);

			//ak nezomrel, povypinaj zvuk
			if(!PlayerBehaviour.dead) {
				DisablePlayerSound();
			}

			//zastav mu hyb ak sa neanimuje
			if(!PlayerBehaviour.notMovingButAnimating) {
				plyRB.velocity = Vector2.zero;
			}

			return;
		}

		//zastav mu pohyb ked je hra pauznuta
		if(PauseGame.paused) {
			return;
		}

		//vypinaj schopnost otvarania kridiel ak drzi nejaky objekt
		if(PlayerBehaviour.pickedUpObject) {
			canGlide = false;
		}

		//zapin schopnost skakania jedine ak neboli odtrhnute krilla
		if(SceneManager.GetActiveScene().name == "ACT I - Level I") {
			if(EndingBehaviour.wingsTornOff || EndTalkAct1.wingsTornOff) {
				wingsAllowJump = false;
			} else {
				wingsAllowJump = true;
			}
		} else {
			wingsAllowJump = true;
		}
		


		//normalna gravitacia
		if(!canInvertGravity) {

			//Ci sleduje v pozadi y os kamerou. Hrac ma malu krabicu ak je skrceny a nakdy dochadza
			//k tomu, ze sa hrac nevie postavit preto sa musi pozerat pred kameru o 3 bloky doprava.
			CheckToFollowY();

			//ak nie je hrac na zemi
			if(!Grounded()) {

				//robi casovac na urcitu dlzku skakania v case k bodu ak hrac drzi space
				if(!jumpTimerOnce) {
					canGlide = false;
					canJump = true;
					jumpTimer += Time.deltaTime;

					if(jumpTimer >= 0.08f) {
						jumpTimerOnce = true;
						canJump = false;
						jumpTimer = 0f;
					}
				} else {
					canJump = false;
					// In "ACT I - Level I" gliding is unlocked only once the
					// "NePustajIntroAnimaciju" pref is 1; Start makes the same check.
					if(SceneManager.GetActiveScene().name == "ACT I - Level I") {
						if(PlayerPrefs.GetFloat("NePustajIntroAnimaciju") == 1) {
							canGlide = true;
						}
					} else {
						canGlide = true;
					}
				}

				if(Falling()) {
					anim.SetBool("jumpingDown", true);
				}
			}

			//ak je na zemi
			if(Grounded()) {
				if(!turnOffRaycast) {
					canJump = true;
				}
				jumpTimerOnce = false;
				jumpTimer = 0f;
			}

			if(WindTurbine.insideTurbine && !gliding) {
				anim.SetBool("jumpingDown", true);
			}

			//hraco gliding
			if(gliding && !stopGliding) {

				//ak je vacsie ako nula skok tak mu daj nalapnutie dole
				if(plyRB.velocity.y > 0 && !WindTurbine.insideTurbine) {
					plyRB.velocity = new Vector2(plyRB.velocity.x, -0.1f);
				}

				// Gravity is lowered to 0.1 for the glide unless the player is bumping a ledge;
				// the reset block below puts it back to 1.
				if(!DoNotBumpIntoLedge.bumpingLedge)
					plyRB.gravityScale = 0.1f;

				anim.SetBool("gliding", true);
				anim.SetBool("jumpingDown", false);

				rayDownGliding = Physics2D.Raycast(transform.position, Vector2.down, 0.7f);

				// The glide ends once the downward ray finds anything within 0.7 units, before the
				// collider is shrunk for landing.
				if(rayDownGliding.collider != null) {
					stopGliding = true;
				}

				// A flat collider for the glide pose; the original offset and size saved in Start
				// are put back when the glide ends or on death through
				// ResetPlayerColliderFromGliding.
				bxCol.offset = new Vector2(0f, -1.34f);
				bxCol.size = new Vector2(1.02f, 0.5f);

				if(!audio.isPlaying) {
					audio.clip = glidingAudio;
					audio.Play();
					audio.volume = 0.8f;
					audio.loop = true;
				}
			}

			//vrat normal pomocou toho titulneho input-u
			if(stopGliding || Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Joystick1Button0) || Grounded()) {

				anim.SetBool("gliding", false);
				gliding = false;
				
				plyRB.gravityScale = 1f;
				bxCol.offset = bxColOffset;
				bxCol.size = bxColSize;
				
				// Only the glide loop is stopped here, so a jump or death sound already playing is
				// left alone.
				if(audio.isPlaying) {
					if(audio.clip == glidingAudio) {
						audio.Stop();
					}
				}

			}


			//check rotation vola metodu na otacanie hraca || 180 je rozdiel vramci rotation
			CheckRotation();


			//check hbyania sa
			if(horizontalInput != 0 && Grounded()) {

				anim.SetBool("moving", true);

				//ak je na kosti
				if(walkingOnBones) {
					audio.clip = bonesWalkingAudio;
					audio.volume = 0.1f;

					//ak je na metali
				} else if(walkingOnMetal) {
					audio.clip = metalWalkingAudio;
					audio.volume = 0.05f;

					//ak je na drevo
				} else if(walkingOnWood) {
					audio.clip = woodWalkingAudio;
					audio.volume = 0.1f;

					//ak je na zemi
				} else {
					audio.clip = grassWalkingAudio;
					audio.volume = 0.1f;
				}

				if(!audio.isPlaying) {
					audio.Play();
					// This resets the volume to 0.1 when playback starts, overriding the quieter
					// 0.05 for metal in this branch only.
					audio.volume = 0.1f;
					audio.loop = true;
				}
			} else {
				anim.SetBool("moving", false);

				//zastav krocaj ak stoji hrac
				if(audio.clip == grassWalkingAudio || audio.clip == metalWalkingAudio || audio.clip == bonesWalkingAudio || audio.clip == woodWalkingAudio) {
					if(audio.isPlaying) {
						audio.Stop();
						audio.clip = null;
					}
				}
			}

			//ak je na zemi tak vrat vsetky animacie
			if(Grounded()) {
				checkLateUpdateVelocity = true;
				startFallTimer = false;
				anim.SetBool("jumpingDown", false);
			}

			// fallTimer counts air time in seconds; LateUpdate resets it after landing.
			if(startFallTimer) {
				fallTimer += Time.deltaTime;
			}

			//!normalna gravitacia
		} else if(!invertedGravity) {

			//ak hrac nieje na zemi
			if(!GroundedInverted()) {

				//robi casovac na urcitu dlzku skakania v case k bodu ak hrac drzi space
				if(!jumpTimerOnce) {
					canGlide = false;
					canJump = true;
					jumpTimer += Time.deltaTime;
					
					if(jumpTimer >= 0.08f) {
						jumpTimerOnce = true;
						canJump = false;
						jumpTimer = 0f;
					}
				} else {
					canJump = false;
					canGlide = true;
				}

			}

			//ak je na zemi
			if(GroundedInverted()) {
				if(!turnOffRaycast) {
					canJump = true;
				}
				jumpTimerOnce = false;
				jumpTimer = 0f;
			}

			CheckRotationInverted();

			//check hbyania sa
			if(horizontalInput != 0 && GroundedInverted()) {
				
				anim.SetBool("moving", true);

				//ak je na kosti
				if(walkingOnBones) {
					audio.clip = bonesWalkingAudio;
					audio.volume = 0.1f;
					
					//ak je na metali
				} else if(walkingOnMetal) {
					audio.clip = metalWalkingAudio;
					audio.volume = 0.05f;
					
					//ak je na drevo
				} else if(walkingOnWood) {
					audio.clip = woodWalkingAudio;
					audio.volume = 0.1f;
					
					//ak je na zemi
				} else {
					audio.clip = grassWalkingAudio;
					audio.volume = 0.1f;
				}
				
				if(!audio.isPlaying) {
					audio.Play();
					audio.loop = true;
				}
			} else {
				anim.SetBool("moving", false);

				//zastav krocaj ak stoji hrac
				if(audio.clip == grassWalkingAudio || audio.clip == metalWalkingAudio || audio.clip == bonesWalkingAudio || audio.clip == woodWalkingAudio) {
					if(audio.isPlaying) {
						audio.Stop();
						audio.clip = null;
					}
				}
			}

			FallingInverted();

			//ak je na zemi tak vrat vsetky animacie
			if(GroundedInverted()) {
				checkLateUpdateVelocity = true;
				anim.SetBool("jumpingDown", false);
			}


			//ak je rotacia obratena...
		} else {

			//ak hrac nieje na zemi
			if(!GroundedInverted()) {

				//robi casovac na urcitu dlzku skakania v case k bodu ak hrac drzi space
				if(!jumpTimerOnce) {
					canGlide = false;
					canJump = true;
					jumpTimer += Time.deltaTime;
					
					if(jumpTimer >= 0.08f) {
						jumpTimerOnce = true;
						canJump = false;
						jumpTimer = 0f;
					}
				} else {
					canJump = false;
					canGlide = true;
				}

			}

			//ak je na zemi
			if(GroundedInverted()) {
				if(!turnOffRaycast) {
					canJump = true;
				}
				jumpTimerOnce = false;
				jumpTimer = 0f;
			}
			
			CheckRotationInverted();
			
			//check hbyania sa
			if(horizontalInput != 0 && GroundedInverted()) {
				
				anim.SetBool("moving", true);

				//ak je na kosti
				if(walkingOnBones) {
					audio.clip = bonesWalkingAudio;
					audio.volume = 0.1f;
					
					//ak je na metali
				} else if(walkingOnMetal) {
					audio.clip = metalWalkingAudio;
					audio.volume = 0.05f;
					
					//ak je na drevo
				} else if(walkingOnWood) {
					audio.clip = woodWalkingAudio;
					audio.volume = 0.1f;
					
					//ak je na zemi
				} else {
					audio.clip = grassWalkingAudio;
					audio.volume = 0.1f;
				}
				
				if(!audio.isPlaying) {
					audio.Play();
					audio.loop = true;
				}
			} else {
				anim.SetBool("moving", false);

				//zastav krocaj ak stoji hrac
				if(audio.clip == grassWalkingAudio || audio.clip == metalWalkingAudio || audio.clip == bonesWalkingAudio || audio.clip == woodWalkingAudio) {
					if(audio.isPlaying) {
						audio.Stop();
						audio.clip = null;
					}
				}
			}

			FallingInverted();

			//ak je na zemi tak vrat vsetky animacie
			if(GroundedInverted()) {
				if(!turnOffRaycast) {
					anim.SetBool("jumping", false);
				}
				anim.SetBool("jumpingDown", false);
			}
		}
	}

	//lateupdate
	void LateUpdate() {


		//zisti hraca ci sa hybe dolu alebo hore...
		if(!canInvertGravity && checkLateUpdateVelocity) {
			// The branch for a fall of at least 1 second is empty, so that timer is only reset
			// here and nothing is done with it.
			if(fallTimer >= 1f) {
			} else {
				fallTimer = 0f;
			}
			checkLateUpdateVelocity = false;
		}
	}


	//metoda Die ktoru vola Die_ desktop scripty v hernych metodach
	public void Die() {

		// dieOnce makes sounds, particles, gibs and the "PlayerDied" pref happen once per life;
		// Start sets it again after the reload.
		if(dieOnce) {
			canPlyMove = false;
			// Turning off the collider and making the body kinematic keeps the corpse from being
			// pushed or from setting off more hazards.
			GetComponent<BoxCollider2D>().enabled = false;
			PlayerPrefs.SetInt("PlayerDied", 1);
			GetComponent<Rigidbody2D>().isKinematic = true;

			//ak zomrel v potoku alebo komete alebo asteroide
			if(PlayerBehaviour.drownDeath) {
				canPlyMove = false;
				audio.clip = waterDeathAudio;
				audio.Play();
				audio.volume = 0.1f;
				audio.loop = false;
				waterDeathParticles.Emit(500);

				//ak zomrel normalne...
			} else {

				audio.clip = deathAudio;
				audio.Play();
				audio.volume = 0.1f;
				audio.loop = false;
				deathParticles.Emit(30);

				//zisti pozadanie splashovania krvi
				if(PlayerBehaviour.chaoticDeath) {
					// Seven separate gib prefabs are spawned at the death spot for a chaotic
					// death; each field must be assigned or Instantiate fails.
					Instantiate(gib1, transform.position, Quaternion.identity);
					Instantiate(gib2, transform.position, Quaternion.identity);
					Instantiate(gib3, transform.position, Quaternion.identity);
					Instantiate(gib4, transform.position, Quaternion.identity);
					Instantiate(gib5, transform.position, Quaternion.identity);
					Instantiate(gib6, transform.position, Quaternion.identity);
					Instantiate(gib7, transform.position, Quaternion.identity);
				}
			}

			StartCoroutine(Reload());
			dieOnce = false;
		}
		//vynuluj farbu hraca
		GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * 22f);
		
		//lensove svetlo
		deathFlare.brightness = Mathf.Lerp(deathFlare.brightness, 0.7f, Time.deltaTime * 2f);
		deathFlare.color = Color.Lerp(deathFlare.color, new Color32(0, 0, 0, 0), Time.deltaTime * 2f);
	}

	//pockaj po vypnuti pred reloadom
	IEnumerator Reload() {
		yield return new WaitForSeconds(1.5f);
		// Reloads the current scene with a black fade, which runs Start again and puts the player
		// back at the saved checkpoint.
		AutoFade.LoadLevel(Application.loadedLevel, 1, 1, Color.black);
	}
	//ostran hraca
	IEnumerator DestroyPlayer() {
		yield return new WaitForSeconds(2f);
		Destroy(this.gameObject);
	}

	//menenie vectoru rotacie pre hraca
	void CheckRotation() {
		// Turning left is ignored while canMoveLeft is false, so the player keeps facing right.
		if(horizontalInput < 0 && canMoveLeft) {
			ledgeChecker.sideFacing = -1;
			sideFacing = -1;	
			transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		} else if(horizontalInput > 0) {
			ledgeChecker.sideFacing = 1;
			sideFacing = 1;	
			transform.rotation = Quaternion.identity;
		}
	}

	//metoda falling sluzi na vediet ci hrac pada dole -- normalna gravitacia
	bool Falling() {
		// Beside its result, this sets animator flags, the fall timer and jumpOnce, so calling it
		// just to test the state still has those effects.
		if(plyRB.velocity.y < 0) {

			//kazda schopnost je vo svojom case...
			if(!gliding) {
				anim.SetBool("jumpingDown", true);
				startFallTimer = true;
			} else {
				startFallTimer = false;
				fallTimer = 0f;
				anim.SetBool("jumpingDown", false);
			}

			jumpOnce = false;
			return true;
		}
		else {
			return false;
		}
	}

	//metoda grounded sluzi na vediet ci je hrac na zemi: RAYTRACING !!
	public bool Grounded() {
		RaycastHit2D ray = Physics2D.Raycast (transform.position, Vector2.down, 0.7f);

		// Only things within 0.7 units below the centre count as ground, and the "Box" layer is
		// excluded. Each call also updates the surface flags, animator flags and stopGliding.
		if(ray.collider != null && ray.collider.gameObject.layer != LayerMask.NameToLayer("Box")) {
			CheckForGround(ray);
			if(turnOffRaycast) {
				anim.SetBool("jumping", true);	
			} else {
				anim.SetBool("gliding", false);
				anim.SetBool("jumping", false);
				anim.SetBool("jumpingDown", false);
			}
			stopGliding = false;
			return true;
		}
		else {
			// Leaving the ground clears turnOffRaycast, so landing after a jump clears the jumping
			// animation again.
			turnOffRaycast = false;
			return false;
		}
	}

	//metoda na zacatie skoku na zaklade velkosti
	public void JumpSomething(float howMuch) {
		AddVelocityUpward(howMuch);
	}

	//prida silu nahor pri skoku
	public void AddVelocityUpward(float howMuch) {

		anim.SetBool("jumping", true);
		// Vertical impulse is howMuch times the mass, so the gained speed is howMuch whatever the
		// mass; e.g. 6.5 gives +6.5 units/s. Horizontal gets velocity.x / 20 as a small forward
		// push.
		Vector2 velocity = new Vector2 (plyRB.velocity.x / 20f, howMuch * plyRB.mass);
		plyRB.AddForce (velocity, ForceMode2D.Impulse);
	}

	//turn off raycast -- po skokou
	IEnumerator TurnOffRaycast() {
		yield return new WaitForSeconds(0.5f);
		turnOffRaycast = false;
	}

	//climbanimation ended -- vola sa ked sa animacia vyliezania skonci
	void ClimbAnimationEnded() {
		ledgeChecker.ClimbAnimationEnded();
	}

	//sluzi na zistovanie ci hrac vypadol zo zrazu
	void StartedFallingOffLedge() {
	}

	//reset boxcollider offset-u z warpnutia...
	IEnumerator ResetBoxCollider(Vector2 previousOffset) {
		yield return new WaitForSeconds(0.2f);
		bxCol.offset = previousOffset;
	}

	//evaluacia rotacie - OBRATENA GRAVITACIA
	void CheckRotationInverted() {

		// While another script has this flag set, the player keeps his current rotation.
		if(ChangeGravityUpDown.dontRotatePly) {
			return;
		}

		//ak gravitacia nieje minusova
		if(plyRB.gravityScale >= 0) {
			if(horizontalInput < 0) {
				ledgeChecker.sideFacing = -1;
				sideFacing = -1;	
				transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
			} else if(horizontalInput > 0) {
				ledgeChecker.sideFacing = 1;
				sideFacing = 1;	
				transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			} else if(horizontalInput == 0) {
				if(sideFacing == -1) {
					transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
				} else {
					transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
				}
			}
		} else {
			if(horizontalInput < 0) {
				ledgeChecker.sideFacing = -1;
				sideFacing = -1;	
				transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
			} else if(horizontalInput > 0) {
				ledgeChecker.sideFacing = 1;
				sideFacing = 1;	
				transform.rotation = Quaternion.Euler(new Vector3(0,180,180));
			} else if(horizontalInput == 0) {
				if(sideFacing == -1) {
					transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
				} else {
					transform.rotation = Quaternion.Euler(new Vector3(0,180,180));
				}
			}
		}

	}

	//falling inv. gravitacia
	bool FallingInverted() {
		// The sign of gravityScale decides which vertical direction counts as falling.
		if(plyRB.gravityScale >= 0) {

			if(plyRB.velocity.y < 0) {
				anim.SetBool("jumping", false);
				anim.SetBool("jumpingDown", true);
				jumpOnce = false;
				return true;
			}
			else {
				return false;
			}

		} else {

			if(plyRB.velocity.y > 0) {
				anim.SetBool("jumping", false);
				anim.SetBool("jumpingDown", true);
				jumpOnce = false;
				return true;
			}
			else {
				return false;
			}

		}
	}

	//metoda grounded sluzi na vediet ci je hrac na zemi: RAYTRACING !!
	public bool GroundedInverted() {
		if(!invertedGravity) {
			// This probe starts 0.5 units below the centre and reaches only 0.2, shorter than the
			// 0.7 used by Grounded. The zero-length ray is stored but not checked.
			rayDown = Physics2D.Raycast(transform.position - new Vector3(0,0.5f,0), Vector2.down, 0.2f);
			rayUp = Physics2D.Raycast(transform.position - new Vector3(0,0.5f,0), Vector2.down, 0f);

			if(rayDown.collider != null) {

				CheckForGround(rayDown);

				if(turnOffRaycast) {
					anim.SetBool("jumping", true);	
				} else {
					anim.SetBool("gliding", false);
					anim.SetBool("jumping", false);
					anim.SetBool("jumpingDown", false);
				}

				return true;
			}
			else {
				turnOffRaycast = false;
				return false;
			}
		} else {
			// A mirror of the ray above: from 0.5 units above the centre, pointing up, since the
			// ceiling is the floor here.
			rayUp = Physics2D.Raycast(transform.position + new Vector3(0,0.5f,0), -Vector2.down, 0.2f);
			rayDown = Physics2D.Raycast(transform.position + new Vector3(0,0.5f,0), -Vector2.down, 0f);

			if(rayUp.collider != null) {

				CheckForGround(rayUp);

				if(turnOffRaycast) {
					anim.SetBool("jumping", true);	
				} else {
					anim.SetBool("gliding", false);
					anim.SetBool("jumping", false);
					anim.SetBool("jumpingDown", false);
				}

				return true;
			}
			else {
				turnOffRaycast = false;
				return false;
			}
		}
	}

	//oncollisionstay2d -- posouvanie hraca ked padaju steny dole na neho
	void OnCollisionStay2D(Collision2D col) {
		
		// Only while the falling animation plays is the player pushed a little toward where he
		// faces, so he does not stay stuck against a wall.
		if(anim.GetCurrentAnimatorStateInfo(0).shortNameHash == fallingStateAnim) {
			
			if(sideFacing == 1) {
				plyRB.AddForce(Vector2.right * Time.deltaTime * 2f, ForceMode2D.Impulse);
			} else {
				plyRB.AddForce(Vector2.left * Time.deltaTime * 2f, ForceMode2D.Impulse);
			}
		}

	}

	//ak hrac padne bud v normalna alebo na obratene gravitacii camera sa pozerat x radov dopredu
	void CheckToFollowY() {
		RaycastHit2D ray = Physics2D.Raycast(transform.position, Vector2.down, 3f);
		
		// No ground within 3 units turns on vertical camera follow; once ground shows up again it
		// is turned off after 2 s. Every such frame starts another delay coroutine.
		if(ray.collider == null) {
			cameraFollowY = true;
		} else if(cameraFollowY) {
			StartCoroutine(ResetCamFollowY());
		} else {
			cameraFollowY = false;
		}
	}

	IEnumerator ResetCamFollowY() {
		yield return new WaitForSeconds(2f);
		cameraFollowY = false;
	}

	//vola sa ked vodim hraca do portalu a sme mu zmenili vsetky animacie na false kvoli svanu
	public void ResetPlayerAnimations() {
		// resetAll stays on for 0.5 s so the animator can leave whatever state it is in, and then
		// goes off through ResetAnimator.
		anim.SetBool("resetAll", true);
		anim.SetBool("moving", false);
		anim.SetBool("jumping", false);
		anim.SetBool("gliding", false);
		anim.SetBool("jumpingDown", false);
		StartCoroutine(ResetAnimator());
	}
	
	IEnumerator ResetAnimator() {
		yield return new WaitForSeconds(0.5f);
		anim.SetBool("resetAll", false);
	}

	//vola sa ked hrac zomrel pricom hral v gliding stave, aby sa bud vratil normalny collider alebo collider skrceny
	public void ResetPlayerColliderFromGliding() {
		bxCol.offset = bxColOffset;
		bxCol.size = bxColSize;
	}

	//disable/enable player sound -- puzije sa v portalove scripty...
	public static void DisablePlayerSound() {
		// audioStatic belongs to the instance whose Start ran last, and stays null until some
		// Start has run.
		audioStatic.enabled= false;
	}

	public static void EnablePlayerSound() {
		audioStatic.enabled = true;
	}

	//sluzi na posun hraca len pocas urcitej casovej chvile v kode!! nie je to o posune velocity alebo posune v ine velocity...!
	public void MovePlyByX(float amount) {
		transform.position += new Vector3(amount, 0f, 0f);
	}

	//sluzi na to aby mohol hrac zachytit lano
	public void Move() {
		crawlCanMove = true;
	}

	//opak
	public void DontMove() {
		crawlCanMove = false;
	}

	//sluzi na to aby hrac hovoril akym pixelom zvukom sa pohybuje po urcitej texture
	void CheckForGround (RaycastHit2D ray) {
		
		if(ray.collider.gameObject.tag == "Bones") {
			walkingOnBones = true;
			walkingOnMetal = false;
			walkingOnWood = false;
		} else if(ray.collider.gameObject.tag == "Metal" || ray.collider.gameObject.tag == "BossPlatform") {
			walkingOnBones = false;
			walkingOnMetal = true;
			walkingOnWood = false;
		} else if(ray.collider.gameObject.tag == "Wood") {
			walkingOnBones = false;
			walkingOnMetal = false;
			walkingOnWood = true;
		} else {
			walkingOnBones = false;
			walkingOnMetal = false;
			walkingOnWood = false;
		}
	}

	//vola sa ked vo finalnom leveli je hrac da hru na pause a davame ledgecheckru vediet ze uz nemame vylezat na lavu aby nerush bol chaos
	//zo strany hraca co dava ísť hore a moze potom vykonavat pady na lave a kolidovat aj v uinych situaciach aj ked je pauza
	public void SetLedgeCheckerCanClimb() {
		if(SceneManager.GetActiveScene().name == "ACT I - Interphase") {
			LedgeCheckerInterphaseI.SetCanClimb();
		} else {
			LedgeChecker.SetCanClimb();
		}
	}

	//vola sa po ukonceni skoku
	IEnumerator ResetJumpOnce() {
		yield return new WaitForSeconds(0.7f);
		jumpOnce = false;
		// Jumping is allowed again here only if the player is standing when the delay ends;
		// otherwise the normal ground checks allow it later.
		if(Grounded()) {
			canJump = true;
		}
	}

}
