/*
 * Scales this prompt sprite between its starting scale and zero with iTween, driven by the public
 * showText flag that the characters owning it set. It also resets the rotation to identity every
 * frame, so the prompt stays upright when a parent is flipped.
 */
using UnityEngine;
using System.Collections;

public class AnimalsShowText : MonoBehaviour {
	Vector3 smoothVel = Vector3.zero;
	Vector3 startScale;
	bool gamepadIcon;
	SpriteRenderer sr;
	public bool showText;
	/// <summary>
	/// Together with showOnce, this latch makes each change of showText start one tween instead of
	/// one per physics step.
	/// </summary>
	bool showOnce;
	bool dontShowOnce;
	void Start () {
		startScale = transform.localScale;
		StartCoroutine (CheckCorrectIcon ());
		sr = GetComponent<SpriteRenderer> ();
		if (sr != null) {
			if (sr.sprite.name == "Speak") {
				return;
			}
		}
	}
	void Update () {
		transform.rotation = Quaternion.identity;
	}
	void FixedUpdate() {
		if(showText && !showOnce){
			iTween.ScaleTo (gameObject, iTween.Hash ("scale", startScale, "time", 1f));
			showOnce = true;
			dontShowOnce = false;
		}
		if(!showText && !dontShowOnce){
			iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.zero, "time", 1f));
			showOnce = false;
			dontShowOnce = true;
		}

	}
	IEnumerator CheckCorrectIcon(){
		yield return new WaitForSeconds (5f);
		if(sr != null){
			if(sr.sprite.name == "Speak"){
				yield break;
			}
		}
		StartCoroutine (CheckCorrectIcon());
	}
}
