/*
 * Lets the player carry an object such as a box, rock, fluffball or handheld portal. Entering its
 * trigger caches the player's components, the shared action-button event switches between pick-up
 * and drop, and Update keeps a carried object at the player's hand every frame. Pick-up and drop
 * write static flags on PlayerBehaviour, so the player can carry only one object at a time.
 * Falling below y -300, or an outside call to Die, breaks the object into gib prefabs and at most
 * once spawns a fresh copy from Resources before destroying this one.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Environment/PickableObject")]
public class PickableObject : MonoBehaviour
{
	/// <summary>
	/// Read in Start: for an object tagged Box it selects the BoxChangeableGravity prefab instead
	/// of Box as the respawn copy.
	/// </summary>
	public bool changableGravity;
	public bool insideTrigger;
	public bool pickedUp;

	private bool turnToSide;
	Transform pTransform;
	public Transform plyTransform;
	private PlayerBehaviour plyBhv;
	GameObject box;
	Rigidbody2D rb;
	Vector3 someVal;

	/// <summary>
	/// Gravity scale saved at pick-up and restored on drop, because Update forces it to zero while
	/// the object is carried.
	/// </summary>
	public float previousGravity;

	private Rigidbody2D plyRB;
	private GameObject ply;
	private Animator plyAnim;
	private bool animationLerp;
	private bool clipping;
	private GameObject gib1, gib2, gib3, gib4, respawnBox;
	private RaycastHit2D rayDrop;
	private int randomDice, randomDice2;
	private Vector3 startPos;
	/// <summary>
	/// Where Die spawns the replacement. Vector3.zero counts as unset and falls back to the start
	/// position, so a respawn point exactly at the origin acts the same as none.
	/// </summary>
	public Vector3 respawnPos;
	private bool lerpColor;
	private SpriteRenderer spr;
	private bool isFluffball, isPickableRock, isPortalHandheld;
	private FluffballBehaviour fluffScript;
	private PortalHandheld portalScript;
	private Collider2D col;
	private Vector2 startColOffset;

	public bool waterDeath;
	public bool dontRespawn;
	/// <summary>
	/// Gravity direction the carry code follows. A carried object is moved only when this is
	/// exactly 1 or -1.
	/// </summary>
	public float changeBoxGravity;
	public bool instantChange;

	private AudioSource boxDeath;
	/// <summary>
	/// Keeps a second Die call, made before Destroy takes effect at the end of the frame, from
	/// spawning a second copy.
	/// </summary>
	private bool respawnOnce;
	private float startGravity;

	/// <summary>
	/// Shared by every instance. While it is true, only objects with instantChange update
	/// changeBoxGravity.
	/// </summary>
	public static bool currentlyChangingGravity;

	/// <summary>
	/// Layer the object had at Start. Drop puts it back after pick-up moved the object to the Box
	/// layer.
	/// </summary>
	private LayerMask firstLayer;

	void Start()
	{
		// Start clears any respawnPos set in the Inspector, so Die sees only a value written after
		// Start.
		respawnPos = Vector3.zero;
		pickedUp = false;
		startPos = transform.position;
		pTransform = transform;
		box = this.transform.gameObject;
		rb = box.GetComponent<Rigidbody2D> ();
		previousGravity = rb.gravityScale;
		ply = GameObject.Find ("Player");
		gib1 = (GameObject)Resources.Load("BoxGib1");
		gib2 = (GameObject)Resources.Load("BoxGib2");
		gib3 = (GameObject)Resources.Load("BoxGib3");
		gib4 = (GameObject)Resources.Load("BoxGib4");
		startGravity = rb.gravityScale;
		// Picks the prefab Die clones for the respawn. Box uses a plain or changeable-gravity
		// variant, and PortalHandheld uses its own prefab.
		if (gameObject.tag == "Box") {
			if (!changableGravity) {
				respawnBox = (GameObject)Resources.Load ("Box");
			} else {
				respawnBox = (GameObject)Resources.Load ("BoxChangeableGravity");
			}
		} else if (gameObject.tag == "PortalHandheld") {
			respawnBox = (GameObject)Resources.Load ("PortalHandheld");
		}
		spr = GetComponent<SpriteRenderer> ();
		// A spawned copy starts pure white, and Update keeps easing it toward white for the first
		// second.
		spr.color = new Color32(255, 255, 255, 255);
		lerpColor = true;
		StartCoroutine (StopLerpingColor ());
		if (gameObject.tag == "Fluffball") {
			isFluffball = true;
			fluffScript =GetComponent<FluffballBehaviour> ();
		}
		if (gameObject.tag == "PickableRock") {
			isPickableRock = true;
		}
		if (gameObject.tag == "PortalHandheld") {
			isPortalHandheld = true;
			portalScript = GetComponent<PortalHandheld> ();
		}
		col = box.GetComponent<Collider2D> ();
		startColOffset = col.offset;
		// Sign only: an initial gravity of 2 gives 1, and 0 or any negative value gives -1.
		if (rb.gravityScale > 0) {
			changeBoxGravity = 1f;
		} else {
			changeBoxGravity = -1f;
		}
		boxDeath = GetComponent<AudioSource> ();
		firstLayer = gameObject.layer;
	}

	void OnEnable()
	{
		// Subscribed only while enabled, so a disabled or destroyed object stops reacting to
		// presses.
		Button_Action.ActionButtonPressed += PickupButtonPressed;
	}

	void OnDisable()
	{
		Button_Action.ActionButtonPressed -= PickupButtonPressed;
	}

	IEnumerator StopLerpingColor()
	{
		yield return new WaitForSeconds (1);
		lerpColor = false;
	}

	public void Die()
	{
		// A carried object first gives the player back the free state, the same way a drop does.
		if (pickedUp) {
			ply.GetComponent<Animator>().SetBool("pickedObject", false);
			ply.GetComponent<Animator>().CrossFade("From Pick", 0.1f);
			PlayerBehaviour.pickedUpObject = false;
			PlayerBehaviour.pickedObject = null;
			pickedUp = false;
			PlayerBehaviour.canGlide = true;
		}
		// The integer Range excludes its upper bound, so this is 4 or 5. The inclusive loop then
		// spawns 5 or 6 gibs.
		randomDice = Random.Range (4, 6);
		for(int i = 0; i <= randomDice; i++) {
			if (gameObject == null) {
				break;
			}
			// The value is 1 to 4 and picks one of the four gib prefabs. Each gib gets a random
			// whole-degree z rotation from 0 to 359.
			randomDice2 = Random.Range (1, 5);
			if (randomDice2 == 1) {
				Instantiate (gib1, transform.position, Quaternion.Euler (new Vector3(0,0,Random.Range(0,360))));
			} else if (randomDice2 == 2) {
				Instantiate (gib2, transform.position, Quaternion.Euler (new Vector3(0,0,Random.Range(0,360))));
			} else if (randomDice2 == 3) {
				Instantiate (gib3, transform.position, Quaternion.Euler (new Vector3(0,0,Random.Range(0,360))));
			} else if (randomDice2 == 4) {
				Instantiate (gib4, transform.position, Quaternion.Euler (new Vector3(0,0,Random.Range(0,360))));
			}
		}
		if (!dontRespawn && !respawnOnce) {
			if (respawnPos == Vector3.zero) {
				respawnPos = startPos;
			}
			GameObject newBox = Instantiate (respawnBox, respawnPos, Quaternion.identity);
			// The copy gets the gravity this object had at Start, not the zero or saved value it
			// may hold now.
			newBox.GetComponent<Rigidbody2D> ().gravityScale = startGravity;
			respawnOnce = true;
		}
		Destroy (gameObject);
	}

	void PickupButtonPressed()
	{
		// Pick-up needs all of these: the player is inside the trigger, is not standing on this
		// object, carries nothing, and is not hanging from a ledge. plyRB is already cached here,
		// because insideTrigger is only set in OnTriggerEnter2D.
		if (insideTrigger && PlayerBehaviour.boxBelow != gameObject && !pickedUp && !PlayerBehaviour.pickedUpObject && !LedgeChecker.grabbedLedge) {
			// This passes unless both bodies share a gravity scale and the player is neither
			// Grounded nor GroundedInverted.
			if ((plyRB.gravityScale == rb.gravityScale && ply.GetComponent<PlayerBehaviour> ().Grounded ()) || ply.GetComponent<PlayerBehaviour> ().GroundedInverted () || plyRB.gravityScale != rb.gravityScale) {
				// Saved before Update starts forcing zero gravity.
				previousGravity = rb.gravityScale;
				ply.GetComponent<Animator> ().SetBool ("pickedObject", true);
				// Detaching from any parent means the object follows the player only through the
				// positions Update writes.
				transform.parent = null;
				PlayerBehaviour.pickedObject = gameObject;
				PlayerBehaviour.pickedUpObject = true;
				animationLerp = true;
				// PickUp ends the lerp phase after 0.15 s and then frees player movement after
				// another 0.15 s.
				StartCoroutine (PickUp ());
				pickedUp = true;

				box.layer = LayerMask.NameToLayer ("Box");
				spr.sortingLayerName = "Default";
				spr.sortingLayerID = 0;

				if (isFluffball) {
					fluffScript.pickedUp = true;
				}
				if (isPortalHandheld) {
					portalScript.pickedUp = true;
				}
				// The collider stays off while the object is carried, and drop turns it back on.
				col.enabled = false;
				PlayerBehaviour.canGlide = false;
			}
		} else if(pickedUp || PlayerBehaviour.dead) {
			transform.parent = null;
			col.enabled = true;
			rb.gravityScale = previousGravity;
			ply.GetComponent<Animator> ().SetBool ("pickedObject", false);
			ply.GetComponent<Animator> ().CrossFade("From Pick", 0.1f);
			PlayerBehaviour.pickedUpObject = false;
			PlayerBehaviour.pickedObject = null;
			pickedUp = false;

			box.layer = firstLayer;
			spr.sortingLayerID = 0;
			spr.sortingLayerName = "Player";
			rb.gravityScale = previousGravity;

			if (isFluffball) {
				fluffScript.pickedUp = false;
			}
			if(isPortalHandheld) {
				portalScript.pickedUp = false;
			}
			PlayerBehaviour.canGlide = true;
			// Undoes the 0.3 side shift that Update applies under normal gravity.
			col.offset = startColOffset;
		}
	}

	void Update()
	{
		// Runs every frame below the limit, but respawnOnce limits the result to one copy.
		if (transform.position.y <= -300) {
			Die ();
		}
		if (lerpColor) {
			// Each frame closes about 4 × deltaTime of the remaining gap, roughly 7% at 60 fps.
			spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 4);
		}
		// A dead fluffball skips both gravity tracking and carrying.
		if (isFluffball && fluffScript.dead) {
			return;
		}

		// While gravity is changing, objects with instantChange take the player's gravity only
		// when it is exactly ±1. At other times every object copies the player's gravity scale
		// once the player has entered its trigger.
		if (currentlyChangingGravity) {
			if (instantChange && plyRB != null) {
				if (plyRB.gravityScale == 1f) {
					changeBoxGravity = 1f;
				}
				else if (plyRB.gravityScale == -1f) {
					changeBoxGravity = -1f;
				}
			}
		}
		else {
			if (plyRB != null) {
				changeBoxGravity = plyRB.gravityScale;
			}
		}

		if (pickedUp) {
			// Gravity is zeroed so physics does not pull against the position written here.
			rb.gravityScale = 0;
			if (changeBoxGravity == 1) {
				// sideFacing 1 uses right-hand offsets. Any other value uses the mirrored
				// left-hand ones.
				if (plyBhv.sideFacing == 1) {
					col.offset = new Vector2 (0.3f, 0);
					// During the first 0.15 s the object eases in at 8 × deltaTime per frame. At
					// 60 fps that is about 13% of the gap per frame, so roughly 72% of the gap is
					// closed before it snaps into place. A carried fluffball matches none of these
					// branches and is not placed by this method.
					if (animationLerp) {
						if (!isFluffball && !isPickableRock && !isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (0.22f, -0.22f, 0), Time.deltaTime * 8);
						} else if (isPickableRock) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (0.18f, -0.24f, 0), Time.deltaTime * 8);
						}
						else if (isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (0.18f, -0.24f, 0), Time.deltaTime * 8);
						}
					} else {
						// Only the rock's pose changes while jumping here: it shifts to (0.2,
						// -0.26) and tilts -9° instead of 7°.
						if (plyAnim.GetBool ("jumping")) {
							if (!isFluffball && !isPickableRock && !isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.22f, -0.22f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPickableRock) {
								pTransform.position = plyTransform.position + new Vector3 (0.2f, -0.26f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, -9));
							} else if (isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.2f, -0.26f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
							}
						} 
						else {
							if (!isFluffball && !isPickableRock && !isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.22f, -0.22f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPickableRock) {
								pTransform.position = plyTransform.position + new Vector3 (0.18f, -0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.18f, -0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
							}
						}
					}
				} else {
					box.GetComponent<Collider2D>().offset = new Vector2 (-0.3f, 0);
					if (animationLerp) {
						if (!isFluffball && !isPickableRock && !isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (-0.22f, -0.22f, 0), Time.deltaTime * 8);
						} else if (isPickableRock) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (-0.18f, -0.24f, 0), Time.deltaTime * 8);
						} else if (isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (-0.18f, -0.24f, 0), Time.deltaTime * 8);
						}
					} else {
						if (!isFluffball && !isPickableRock && !isPortalHandheld) {
							pTransform.position = plyTransform.position + new Vector3 (-0.22f, -0.22f, 0);
							pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
						} else if (isPickableRock) {
							pTransform.position = plyTransform.position + new Vector3 (-0.18f, -0.24f, 0);
							pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
						} else if (isPortalHandheld) {
							pTransform.position = plyTransform.position + new Vector3 (-0.18f, -0.24f, 0);
							// The portal faces left by turning 180° around y instead of tilting.
							pTransform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
						}
					}
				}
			} else if (changeBoxGravity == -1) {
				if (plyBhv.sideFacing == 1) {
					if (animationLerp) {
						if (!isFluffball && !isPickableRock && !isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (0.22f, 0.22f, 0), Time.deltaTime * 8);
						} else if (isPickableRock) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (0.18f, 0.24f, 0), Time.deltaTime * 8);
						} else if (isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (0.18f, 0.24f, 0), Time.deltaTime * 8);
						}
					} else {
						if (plyAnim.GetBool ("jumping")) {
							if (!isFluffball && !isPickableRock && !isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.22f, 0.22f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPickableRock) {
								pTransform.position = plyTransform.position + new Vector3 (0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
							}
						} else {
							if (!isFluffball && !isPickableRock && !isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.22f, 0.22f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPickableRock) {
								pTransform.position = plyTransform.position + new Vector3 (0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
							}
						}
					}
				} else {
					if (animationLerp) {
						if (!isFluffball && !isPickableRock && !isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (-0.22f, 0.22f, 0), Time.deltaTime * 8);
						} else if (isPickableRock) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (-0.18f, 0.24f, 0), Time.deltaTime * 8);
						} else if (isPortalHandheld) {
							pTransform.position = Vector3.Lerp (pTransform.position, plyTransform.position + new Vector3 (-0.18f, 0.24f, 0), Time.deltaTime * 8);
						}
					} else {
						if (plyAnim.GetBool ("jumping")) {
							if (!isFluffball && !isPickableRock && !isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (-0.22f, 0.22f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPickableRock) {
								pTransform.position = plyTransform.position + new Vector3 (-0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (-0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 0));
							}
						} else {
							if (!isFluffball && !isPickableRock && !isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (-0.22f, 0.22f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPickableRock) {
								pTransform.position = plyTransform.position + new Vector3 (-0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 0, 7));
							} else if (isPortalHandheld) {
								pTransform.position = plyTransform.position + new Vector3 (-0.18f, 0.24f, 0);
								pTransform.rotation = Quaternion.Euler (new Vector3 (0, 180f, 0));
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Chained timers: 0.15 s of easing, then after another 0.15 s the shared canPlyMove flag is
	/// set back to true.
	/// </summary>
	IEnumerator PickUp()
	{
		yield return new WaitForSeconds(0.15f);
		animationLerp = false;
		StartCoroutine(LetPlyMove());
	}

	IEnumerator LetPlyMove()
	{
		yield return new WaitForSeconds(0.15f);
		PlayerBehaviour.canPlyMove = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Caches the player's components for the button handler and Update. Entry is ignored while
		// the player is hanging from a ledge.
		if (other.tag == "Player" && !LedgeChecker.grabbedLedge) {
			ply = other.gameObject;
			plyAnim = ply.GetComponent<Animator>();
			plyRB = ply.GetComponent<Rigidbody2D>();
			plyTransform = ply.transform;
			plyBhv = ply.GetComponent<PlayerBehaviour> ();
			insideTrigger = true;
			if (gameObject.tag == "Fluffball") {
				GetComponent<FluffballBehaviour> ().canPlayDeath = true;
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		// Leaving clears only insideTrigger. The cached player references are kept, so a carried
		// object keeps following the player.
		if (other.tag == "Player") {
			insideTrigger = false;
			if (gameObject.tag == "Fluffball") {
				GetComponent<FluffballBehaviour> ().canPlayDeath = false;
			}
		}
	}
}
