/*
 * Moves the platform between its starting height and lowY below it once start is set. MoveUp and
 * MoveDown alternate forever, after waitForUp and waitForDown, and each flips the goUp/goDown
 * pair. FixedUpdate steps the target by speed units per second in the chosen direction and clears
 * the flag once a bound is passed.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/UpDownPlatform")]
public class UpDownPlatform : MonoBehaviour {

	public float lowY, highY, speed, waitForDown, waitForUp;
	public bool start;
	private bool startOnce;

	private bool goUp, goDown;
	private Rigidbody2D rb;
	private Vector3 targetPos;
	private Vector3 originalPos;
    private Vector3 smoothDampVelocity = Vector3.zero;
	// Use this for initialization
	void Start () {
		startOnce = true;
		rb = GetComponent<Rigidbody2D> ();
		targetPos = transform.position;
		originalPos = transform.position;
	}
	
	void FixedUpdate(){
		// startOnce makes this block run only once. The platform begins descending at once while
		// MoveUp waits.
		if(start && startOnce){
			StartCoroutine(MoveUp());
			goUp = false;
			goDown = true;
			startOnce = false;
		}
		if (goUp && !goDown) {
			targetPos = this.gameObject.transform.position + new Vector3 (0f, 1f, 0f) * Time.deltaTime * speed;
				}

		if (!goUp && goDown) {
			targetPos = this.gameObject.transform.position - new Vector3 (0f, 1f, 0f) * Time.deltaTime * speed;
				}

		// Clearing the direction flag leaves targetPos at its last value, so the platform holds at
		// the bound until the next coroutine flips the direction.
		if (this.gameObject.transform.position.y <= originalPos.y - lowY) {
				goDown = false;
				}

		if (this.gameObject.transform.position.y >= originalPos.y) {
				goUp = false;
				}
		rb.MovePosition (targetPos);
	}

	IEnumerator MoveUp(){
		yield return new WaitForSeconds (waitForUp);
				goUp = true;
				goDown = false;
		StartCoroutine (MoveDown ());
		}

	IEnumerator MoveDown(){
		yield return new WaitForSeconds (waitForDown);
				goUp = false;
				goDown = true;
		StartCoroutine (MoveUp ());
		}
}
