/*
 * Animates a face and its first two children, the eyes and mouth, on 2.5-second ping-pong loops
 * after a random 0.4–2.4 second delay. The face rises 0.3 units, the mouth stretches 1.6 times and
 * the eyes 1.1 times on y, and Colorize drives one alpha from 0 to 0.6 on all three sprites.
 */
using UnityEngine;

public class ScreamingFace : MonoBehaviour {
	SpriteRenderer sr;
	SpriteRenderer eyesSr;
	SpriteRenderer mouthSr;
	GameObject eyes;
	GameObject mouth;
	public float rand;
	void Awake(){
		rand = Random.Range (0.4f, 2.4f);
		// Child order matters: index 0 must be the eyes and index 1 the mouth, each with a
		// SpriteRenderer, or Colorize fails.
		eyes = transform.GetChild (0).gameObject;
		mouth = transform.GetChild (1).gameObject;
		eyesSr = eyes.GetComponent<SpriteRenderer> ();
		mouthSr = mouth.GetComponent<SpriteRenderer> ();
	}
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.MoveBy (gameObject, iTween.Hash ("y",0.3f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
		iTween.ScaleBy (mouth, iTween.Hash ("y", 1.6f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
		iTween.ScaleBy (eyes, iTween.Hash ("y", 1.1f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
	}
	/// <summary>
	/// Keeps each sprite's RGB and overwrites only alpha, so all three fade together.
	/// </summary>
	void Colorize(float a){
		sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, a);
		eyesSr.color = new Color (eyesSr.color.r, eyesSr.color.g, eyesSr.color.b, a);
		mouthSr.color = new Color (mouthSr.color.r, mouthSr.color.g, mouthSr.color.b, a);
	}
}
