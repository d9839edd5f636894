/*
 * Moves a platform by offset and back in an endless chain of iTween MoveBy calls. Each tween's
 * oncomplete callback starts the next leg. The GoneUp and GoneDown events fire when a leg's delay
 * ends, and the platform can parent a touching player so the player rides along.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformTweener : MonoBehaviour
{
	[Header("BITNO! Koristi ili speed ili time(sekunde)!")]
	public bool moveOnlyOneDirection;
	public Vector3 offset;
	public float speedOne;
	public float speedTwo;
	public float timeOne;
	public float timeTwo;
	public float delayOne;
	public float delayTwo;
	private Vector3 offsetOne, offsetTwo;
	public bool shouldMove;
	private SpriteRenderer sr;
	private bool startedMoving;

	public bool movePlayerWithIt;

	public Vector3 startPosition;

	[Header("Ako je ovaj bool true koristice easingType")]
	public bool koristiEasing;
	public iTween.EaseType easeType;

	/// <summary>
	/// Emptied and built again on each enable.
	/// </summary>
	Hashtable goUp = new Hashtable ();
	Hashtable goDown = new Hashtable ();

	public delegate void GoneUpEventHandler();
	public event GoneUpEventHandler GoneUp;

	public delegate void GoneDownEventHandler();
	public event GoneDownEventHandler GoneDown;

	void OnEnable()
	{
		startPosition = transform.position;
		sr = GetComponent<SpriteRenderer> ();
		offsetOne = offset;
		offsetTwo = -offset;
		// Without these clears, a second enable would make Hashtable.Add throw on the repeated
		// keys.
		goUp.Clear ();
		goDown.Clear ();
		goUp.Add ("amount", offsetOne);
		goUp.Add ("delay", delayOne);
		goUp.Add ("oncomplete", "GoUpDone");
		goUp.Add ("oncompletetarget", gameObject);
		goUp.Add ("name", "goUp");
		if (koristiEasing) {
			goUp.Add ("easetype", easeType);
			goDown.Add ("easetype", easeType);
		}
		// A zero speed or time is left out of the table, so each leg's pace comes from whichever
		// of the two is set.
		if (speedOne != 0f) {
			goUp.Add ("speed", speedOne);
		}
		if (timeOne != 0) {
			goUp.Add ("time", timeOne);
		}
		goDown.Add ("amount", offsetTwo);
		goDown.Add ("delay", delayTwo);
		goDown.Add ("oncomplete", "GoDownDone");
		goDown.Add ("oncompletetarget", gameObject);
		goDown.Add ("name", "goDown");
		if (speedTwo!= 0f) {
			goDown.Add ("speed", speedTwo);
		}
		if (timeTwo != 0) {
			goDown.Add ("time", timeTwo);
		}

		// When shouldMove is false, the component disables itself and no tween chain starts.
		if (shouldMove) {
			iTween.MoveBy (gameObject, goUp);
			startedMoving = true;
		} else {
			GetComponent<PlatformTweener> ().enabled = false;
		}
	}

	public void GoUpDone()
	{
		// With moveOnlyOneDirection set, no down leg starts, GoDownDone is never called, and
		// motion stops after one leg. GoneDown still fires.
		if (!moveOnlyOneDirection) {
			iTween.MoveBy (gameObject, goDown);
		}
		StartCoroutine (OnGoneDown ());
	}

	public void GoDownDone()
	{
		iTween.MoveBy (gameObject, goUp);
		StartCoroutine (OnGoneUp ());
	}

	IEnumerator OnGoneUp()
	{
		// Fires delayOne seconds after a down leg ends, the moment the next up leg's own delay
		// finishes and it starts moving.
		yield return new WaitForSeconds (delayOne);
		if (GoneUp != null) {
			GoneUp ();
		}
	}

	IEnumerator OnGoneDown()
	{
		yield return new WaitForSeconds (delayTwo);
		if (GoneDown != null) {
			GoneDown ();
		}
	}

	void Update()
	{
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		// Parenting the player to the platform makes the tween carry the player too. Exit undoes
		// this.
		if (movePlayerWithIt) {
			if (col.gameObject.tag == "Player") {
				col.gameObject.transform.parent = gameObject.transform;
			}
		}
		if (movePlayerWithIt && col.gameObject.tag == "Player") {
			col.gameObject.transform.parent = gameObject.transform;
		}
	}

	void OnCollisionExit2D(Collision2D col)
	{
		if (movePlayerWithIt) {
			if (col.gameObject.tag == "Player") {
				col.gameObject.transform.parent = null;
			}
		}
		if (movePlayerWithIt && col.gameObject.transform.parent == gameObject.transform) {
			col.gameObject.transform.parent = null;
		}
	}
}
