/*
 * Skip zone. When the player enters, a canvas image fades toward opaque. After 1.5 s the player is
 * moved to targetPosition and the image fades back out. After another 1.5 s this object destroys
 * itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SkipArea : MonoBehaviour {

	public GameObject canvasBlackFade;
	public Vector3 targetPosition;
	bool fadeCanvas;
	Image canvasImage;
	
	void Start () {
		canvasImage = canvasBlackFade.GetComponent<Image>();
	}
	
	void Update () {
	
		if (fadeCanvas) {
			// The fade-in rate of 3.5 leaves about e^(-3.5 × 1.5) ≈ 0.5% of the gap after 1.5 s,
			// so the move happens behind a nearly opaque image.
			canvasImage.color = Color.Lerp(canvasImage.color,new Color32(255,255,255,255), Time.deltaTime * 3.5f);
		} else {
			// When not fading in, the image is always eased toward transparent, including right
			// after Start.
			canvasImage.color = Color.Lerp(canvasImage.color,new Color32(255,255,255,0), Time.deltaTime * 1.5f);
		}
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player") {
			fadeCanvas = true;
			StartCoroutine(MovePlayer(col.gameObject));
		}

	}

	IEnumerator MovePlayer(GameObject ply) {
		yield return new WaitForSeconds(1.5f);
		ply.transform.position = targetPosition;
		fadeCanvas = false;
		StartCoroutine(DestroySelf());
	}

	IEnumerator DestroySelf() {
		yield return new WaitForSeconds(1.5f);
		Destroy(gameObject);
	}

}
