/*
 * Fades the logo in from fully transparent over 1.5 seconds.
 */
using UnityEngine;

public class FriskyFatalLogo : MonoBehaviour {
	void Start () {
		Color col = new Color32(255,255,255,0);
		iTween.ColorFrom (gameObject, col, 1.5f);
	}
}
