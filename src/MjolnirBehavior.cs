/*
 * Moves this hammer in an endless iTween loop: it rises yOffset above its start, shakes, falls
 * back, and repeats. Two cogwheels turn one way during the rise and back during the fall. Each
 * step names the next through oncomplete, so the cycle needs no update loop. canKill holds from
 * the start of GoDown, including its delay, until the next GoUp, and touching the trigger kills
 * the player only in that window. Players and boxes that collide with the hammer are parented to
 * it so they ride along.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/MjolnirBehavior")]
public class MjolnirBehavior : MonoBehaviour {

	private Vector3 startPos;
	private Vector3 secondPos;
	private bool goUp;
	[Header("Koliko ce se gore pomeriti Mjolnir")]
	public float yOffset;
	public float upSpeed, downSpeed, delay;
	public GameObject cogwheel1;
	public GameObject cogwheel2;
	public bool canKill;
	private bool coroutineOnce = true;

	// Use this for initialization
	void Start () {
		startPos = this.transform.position;
		secondPos = startPos + new Vector3(0f, yOffset, 0f);
		GoUp ();
		GetComponent<AudioSource>().Play();
	}

	void GoUp(){
		canKill = false;
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", secondPos, "time", upSpeed, "delay", delay, "oncomplete", "Shake", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateBy (cogwheel1, iTween.Hash ("amount", Vector3.forward, "time", upSpeed, "delay", delay));
		iTween.RotateBy (cogwheel2, iTween.Hash ("amount", Vector3.back, "time", upSpeed, "delay", delay));
	}

	void Shake(){
		// Shakes 0.12 on x for twice the delay, so a delay of 0.5 gives a 1 s shake before GoDown.
		iTween.ShakePosition (this.gameObject, iTween.Hash ("x", 0.12f, "time", delay * 2, "oncomplete", "GoDown", "oncompletetarget", this.gameObject));

	}

	void GoDown(){
				canKill = true;
				// The fall uses linear easing, while the rise eases out, so the fall keeps full
				// speed until it lands.
				iTween.MoveTo (this.gameObject, iTween.Hash ("position", startPos, "time", downSpeed, "delay", delay, "oncomplete", "GoUp", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.linear));
				iTween.RotateBy (cogwheel1, iTween.Hash ("amount", Vector3.back, "time", downSpeed, "delay", delay));
				iTween.RotateBy (cogwheel2, iTween.Hash ("amount", Vector3.forward, "time", downSpeed, "delay", delay));

	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player" && canKill) {
						PlayerBehaviour.dead = true;
				}
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Box") {
						// Parenting makes the rider follow the tweened position, and
						// OnCollisionExit2D removes the parent again.
						col.gameObject.transform.parent = this.gameObject.transform;
				}
	}

	void OnCollisionExit2D(Collision2D col){
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Box") {
						col.gameObject.transform.parent = null;
				}
	}
}
