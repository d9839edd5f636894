/*
 * Animates a title sprite once fadeIn is set from outside. It eases to opaque, moves to the
 * camera's x at 2.5 above its start, and shrinks toward half scale. After 6.5 s it switches to
 * fading out, and 4.5 s after that it destroys itself.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/NaslovBehavior")]
public class NaslovBehavior : MonoBehaviour {

	public bool fadeIn;
    private bool fadeOut;
    private SpriteRenderer spr;
	private float startY;
	private bool callOnce;
	// Use this for initialization
	void Start () {
        spr = GetComponent<SpriteRenderer>();
		startY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if (fadeIn) {
			// Each frame closes about 0.6 × frame time of the remaining gap, so the sprite
			// approaches the target without landing on it exactly.
			spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.6f);
			transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.transform.position.x, startY + 2.5f, transform.position.z), Time.deltaTime * 0.6f);
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.5f, 0.5f, 0.5f), Time.deltaTime * 0.6f);
			// callOnce keeps the end timer from restarting on every frame that fadeIn stays set.
			if(!callOnce){
				StartCoroutine(EndNaslov());
				callOnce = true;
			}
		}
		if (fadeOut) {
						spr.color = Color.Lerp (spr.color, new Color32 (255, 255, 255, 0), Time.deltaTime *1.1f);
						
				}
	
	}

	IEnumerator EndNaslov(){
		yield return new WaitForSeconds (6.5f);
		fadeOut = true;
		fadeIn = false;
		StartCoroutine (DestroyNaslov ());
	}
	IEnumerator DestroyNaslov(){
		yield return new WaitForSeconds (4.5f);
		if(gameObject != null){
			Destroy(this.gameObject);
		}
	}


}
