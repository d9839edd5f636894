using UnityEngine;

public class ScreamingFace : MonoBehaviour {
	SpriteRenderer sr;
	SpriteRenderer sr1;
	SpriteRenderer sr2;
	GameObject eyes;
	GameObject mouth;
	public float rand;
	void Awake(){
		rand = Random.Range (0.4f, 2.4f);
		// Child 0 must be the eyes and child 1 the mouth.
		eyes = transform.GetChild (0).gameObject;
		mouth = transform.GetChild (1).gameObject;
		sr1 = eyes.GetComponent<SpriteRenderer> ();
		sr2 = mouth.GetComponent<SpriteRenderer> ();
	}
	void Start () {
		sr = GetComponent<SpriteRenderer> ();
		// Face, eyes and mouth share one alpha cycle via Colorize; all tweens use the same random
		// delay to stay in step.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", 0.6f, "time", 2.5f, "onupdate", "Colorize", "onupdatetarget", gameObject, "looptype", iTween.LoopType.pingPong, "delay", rand));
		iTween.MoveBy (gameObject, iTween.Hash ("y",0.3f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
		// Mouth stretches 1.6 times vertically, eyes 1.1 times.
		iTween.ScaleBy (mouth, iTween.Hash ("y", 1.6f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
		iTween.ScaleBy (eyes, iTween.Hash ("y", 1.1f, "time", 2.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutQuad, "delay", rand));
	}
	void Colorize(float a){
		sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, a);
		sr1.color = new Color (sr1.color.r, sr1.color.g, sr1.color.b, a);
		sr2.color = new Color (sr2.color.r, sr2.color.g, sr2.color.b, a);
	}
}
