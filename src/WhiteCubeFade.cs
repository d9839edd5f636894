/*
 * Fades another object's sprite once the player leaves this trigger. With fadeIn set, the sprite
 * starts fully transparent and eases to opaque white. Otherwise it starts opaque and eases to
 * transparent, at a rate set by speed.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/WhiteCubeFade")]
public class WhiteCubeFade : MonoBehaviour {

	[Header("Ako fadeIn, onda se pojavi, u suprotnom nestane")]
	public bool fadeIn;
	private bool fade;
	public GameObject ObjectToFade;
	private SpriteRenderer spr;
	public float speed;

	// Use this for initialization
	void Start () {
		spr = ObjectToFade.GetComponent<SpriteRenderer>();
		if (fadeIn) {
			spr.color = new Color32(255, 255, 255, 0);
				} else {
			spr.color = new Color32(255, 255, 255, 255);
				}
	}
	
	// Update is called once per frame
	void Update () {
		if (fade) {
			if(fadeIn)
			spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * speed);
			else
				spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 0), Time.deltaTime * speed);
				}
	
	}
	/// <summary>
	/// Only leaving the trigger starts the fade, and fade is never cleared, so the fade runs once
	/// and stays.
	/// </summary>
	void OnTriggerExit2D(Collider2D col){
		if (col.tag == "Player") {
						fade = true;
				}

	}
}
