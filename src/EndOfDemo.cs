/*
 * Plays the end-of-demo sequence when the player touches this trigger. It hides the pause object
 * and fades an overlay image in at once. One second later it fades in two texts, and six seconds
 * after that (seven after entry) it loads MainMenu with three-second fades.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class EndOfDemo : MonoBehaviour {

	bool fadeToBlack,demoTextFade,soullessTextFade;
	public Image demoBlackImage;
	public Text demoText,soullessText;
	public GameObject pauseObject;

	void Start () {
	
	}
	
	void Update () {
		if (fadeToBlack) {
			// Lerp with Time.deltaTime * 2 closes about 3.3% of the remaining gap per frame at 60
			// fps (t ≈ 0.033), so the colour eases toward the target and never lands on it
			// exactly.
			demoBlackImage.color = Color.Lerp(demoBlackImage.color,new Color32(255,255,255,255), Time.deltaTime * 2f);
		}

		if (demoTextFade) {
			demoText.color = Color.Lerp(demoText.color, new Color32(255,255,255,255), Time.deltaTime * 2f);
		}

		if (soullessTextFade) {
			// This target has alpha 225, so this text settles slightly below full opacity.
			soullessText.color = Color.Lerp(soullessText.color, new Color32(255,255,255,225), Time.deltaTime * 2f);
		}
	}

	/// <summary>
	/// No flag guards this handler, so each player entry starts another coroutine chain.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
		if (col.gameObject.tag == "Player") {
			pauseObject.SetActive(false);
			fadeToBlack = true;
			StartCoroutine(FadeDemoText());
		}
	}

	IEnumerator FadeDemoText() {
		yield return new WaitForSeconds(1f);
		demoTextFade = true;
		soullessTextFade = true;
		StartCoroutine(LoadMainMenu());
	}

	IEnumerator LoadMainMenu() {
		yield return new WaitForSeconds(6f);
		AutoFade.LoadLevel("MainMenu", 3f, 3f, new Color32(0,0,0,255));

	}
}
