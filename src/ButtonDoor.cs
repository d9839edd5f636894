/*
 * Moves a door between its placed position and that position plus offset with SmoothDamp, heading
 * out at upSpeed and back at downSpeed. The target is chosen in this order: a ground button's
 * pushed flag unless noNeedForButton is set; otherwise a lever's activated flag if swa is
 * assigned; otherwise the toEnd flag. Start's two coroutines flip toEnd forever, waiting
 * toEndWaitTime before each trip out and toStartWaitTime before each trip back. An object named
 * Destroyer also carries a touching Player along by parenting it.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Environment/ButtonDoor")]
public class ButtonDoor : MonoBehaviour {

	public bool noNeedForButton;

	[Header("Odgovarajuci switch")]
	public GameObject groundSwitch;

	[Header("Rucni switch")]
	public SwitchActivator swa;

	[Header("Podesavanja")]
	public Vector3 offset;
	public float upSpeed;
	public float downSpeed;

	private PushGroundButton pgb;
	private Vector3 original;
	private Vector3 smoothDampVel = Vector3.zero;
	public bool toEnd;
	public float toEndWaitTime; //Cekanje nakon sto dodje na kraj da krene nazad
	public float toStartWaitTime; //Zapravo cekanje nakon sto dodje na pocetak da krene na kraj

	// Use this for initialization
	void Start () {
		if (!noNeedForButton) {
			pgb = groundSwitch.GetComponent<PushGroundButton> ();
		} else {
			StartCoroutine (GoToEnd ());
		}
		
		// Captured once, so offset is always measured from where the door was placed, not from
		// where it is now.
		original = transform.position;
	}

    void FixedUpdate () {
		if (!noNeedForButton) {
			if (pgb.pushed) {
				// The smooth time is Time.deltaTime * upSpeed, so a larger speed value moves
				// slower. For example, a 0.02 s step with upSpeed 10 gives a 0.2 s smooth time.
				transform.position = Vector3.SmoothDamp (transform.position, original + offset, ref smoothDampVel, Time.deltaTime * upSpeed);
			} else {
				transform.position = Vector3.SmoothDamp (transform.position, original, ref smoothDampVel, Time.deltaTime * downSpeed);
			}
		} else {
			if (swa == null) {
				if (toEnd) {
					transform.position = Vector3.SmoothDamp (transform.position, original + offset, ref smoothDampVel, 
						Time.deltaTime * upSpeed);
				} else {
					transform.position = Vector3.SmoothDamp (transform.position, original, ref smoothDampVel, Time.deltaTime * downSpeed);
				}
			} else {
				if (swa.activated) {
					transform.position = Vector3.SmoothDamp (transform.position, original + offset, ref smoothDampVel, 
						Time.deltaTime * upSpeed);
				} else {
					transform.position = Vector3.SmoothDamp (transform.position, original, ref smoothDampVel, Time.deltaTime * downSpeed);
				}
			}
		}
	}

	IEnumerator GoToEnd () {
		yield return new WaitForSeconds (toEndWaitTime);
		toEnd = true;
		StartCoroutine (GoToStart ()); 
	}

	IEnumerator GoToStart () {
		yield return new WaitForSeconds (toStartWaitTime);
		toEnd = false;
		StartCoroutine (GoToEnd ()); 
	}

	void OnCollisionEnter2D(Collision2D col) {
		if (gameObject.name == "Destroyer" && col.gameObject.tag == "Player")
			col.gameObject.transform.parent = gameObject.transform;
	}

	void OnCollisionExit2D(Collision2D col) {
		if (gameObject.name == "Destroyer" && col.gameObject.tag == "Player")
			col.gameObject.transform.parent = null;
	}
}
