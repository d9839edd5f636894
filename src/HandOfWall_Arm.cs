/*
 * Loops three 2.5-second ping-pong tweens: alpha 0–0.6 through Colorize, a 0.7 rise and a tilt to
 * 30° on x. All three wait for the parent hand's random delay, which the hand sets in Awake before
 * this Start reads it, so the arm moves in step with its hand.
 */
using UnityEngine;

public class HandOfWall_Arm : MonoBehaviour {
	SpriteRenderer sr;
	float rand;
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		rand = GetComponentInParent<HandOfWall_Hand> ().rand;
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.MoveBy (gameObject, iTween.Hash ("y",0.7f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
		iTween.RotateTo (gameObject, iTween.Hash ("x", 30, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
	}
	void Colorize(float a){
		sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, a);
	}
}
