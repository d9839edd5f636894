/*
 * Loops a hand through alpha 0–0.6, a 1.05 scale and a 1.01 rise, each ping-ponging over 2.5
 * seconds.
 */
using UnityEngine;

public class HandOfWall_Hand : MonoBehaviour {
	SpriteRenderer sr;
	public float rand;
	void Awake(){
		// Picked in Awake so child arms can read it in their Start and share the same 0.4–2.4
		// second start delay.
		rand = Random.Range (0.4f, 2.4f);
	}
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3(1.05f,1.05f,1.05f),"time",2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
		iTween.MoveBy (gameObject, iTween.Hash ("y",1.01f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
	}
	void Colorize(float a){
		sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, a);
	}
}
