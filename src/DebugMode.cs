/*
 * Developer shortcuts for a scene. At start it writes 1 into a PlayerPrefs float key for each
 * inspector flag that is ticked. Each frame it checks F1 to F6, which load scenes 3 to 8 through
 * AutoFade with one-second fades over black, and Delete, which wipes every PlayerPrefs entry.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour {
	[Header("Od F1 - pa nadalje menjas scene")]
	[Header("Na tab preskaces checkpoint")]
	[Header("Na delete brises sve iz prefsa")]
	[Header("Ovo ce setovati kljucne bool-ove u gameplayu")]
	public bool actI_nePustajIskakanje,actI_nePustajIntro,actII_nePustajIntro;
	public bool otherworld_actI_nePustajIntro, otherworld_actII_nePustajIntro, otherworld_actIII_nePustajIntro;

	void Start() {
	
		// The != 1f check skips the write when the key already holds 1. A missing key reads as 0
		// and so gets written.
		if (actI_nePustajIskakanje && PlayerPrefs.GetFloat ("NePustajIskakanjeVise") != 1f) {
			PlayerPrefs.SetFloat ("NePustajIskakanjeVise", 1f);
		}
		if (actI_nePustajIntro && PlayerPrefs.GetFloat ("NePustajIntroAnimaciju") != 1f) {
			PlayerPrefs.SetFloat ("NePustajIntroAnimaciju", 1f);
		}
		if (actII_nePustajIntro && PlayerPrefs.GetFloat ("NePustajIntroAnimacijuLevel2") != 1f) {
			PlayerPrefs.SetFloat ("NePustajIntroAnimacijuLevel2", 1f);
		}
		if (otherworld_actI_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1f) {
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel1",1f);
		}
		if (otherworld_actII_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1f ) {
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel2",1f);
		}
		if (otherworld_actIII_nePustajIntro && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1f) {
			PlayerPrefs.SetFloat("NePustajIntroAnimacijuOtherworldLevel3",1f);
		}
	}

	void Update () {
		// GetKey is true on every frame the key is held, so the load call is made again on each of
		// those frames, not only on the first press.
		if (Input.GetKey(KeyCode.F1)) {
			AutoFade.LoadLevel(3, 1f, 1f, Color.black);
		}
		if (Input.GetKey(KeyCode.F2)) {
			AutoFade.LoadLevel(4, 1f, 1f, Color.black);
		}
		if (Input.GetKey(KeyCode.F3)) {
			AutoFade.LoadLevel(5, 1f, 1f, Color.black);
		}
		if (Input.GetKey(KeyCode.F4)) {
			AutoFade.LoadLevel(6, 1f, 1f, Color.black);
		}
		if (Input.GetKey(KeyCode.F5)) {
			AutoFade.LoadLevel(7, 1f, 1f, Color.black);
		}
		if (Input.GetKey(KeyCode.F6)) {
			AutoFade.LoadLevel(8, 1f, 1f, Color.black);
		}
		// DeleteAll also removes the keys written in Start, so those flags stay gone until
		// something writes them again.
		if (Input.GetKey(KeyCode.Delete)) {
			PlayerPrefs.DeleteAll();
		}
	}
}
