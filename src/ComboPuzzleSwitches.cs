/*
 * A floor switch. When the player or a box enters it, it reports its character to the combo
 * controller, fades from white to its editor-set colour, and plays an activation sound once. When
 * the controller clears lerpColor, it fades back to white and plays a quieter deactivation sound.
 * playActivationOnce pairs each activation sound with exactly one deactivation sound.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Puzzle/ComboPuzzleSwitches")]
public class ComboPuzzleSwitches : MonoBehaviour {
	[Header("Stavi neko slovo koje ce dodati u combo string")]
	public char comboAdd;
	public GameObject puzzleController;
	[Header("Ne diraj ovo ispod!")]
	public bool lerpColor;
	private SpriteRenderer spr;
	private Color32 desiredColor;
	AudioSource audio;
	public AudioClip activate;
	public AudioClip deactivate;
	bool playActivationOnce;
	// Use this for initialization
	void Start () {
		spr = GetComponent<SpriteRenderer>();
		// The colour set in the editor is kept as the fade target, and the sprite shows white
		// until the switch is activated.
		desiredColor = spr.color;
		spr.color = new Color32(255, 255, 255, 255);
		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if (lerpColor) {
						spr.color = Color.Lerp (spr.color, desiredColor, Time.deltaTime * 3f);
			if(!playActivationOnce){
				audio.clip = activate;
				audio.volume = 0.8f;
				audio.Play();
				playActivationOnce = true;
				}
				} else {
			spr.color = Color.Lerp(spr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 3f);
			if(playActivationOnce){
				audio.clip = deactivate;
				audio.volume = 0.2f;
				audio.Play();
				playActivationOnce = false;
				}
				}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Box") {
						lerpColor = true;
						// Every trigger entry reports again, so stepping off and back on adds the
						// character a second time.
						puzzleController.GetComponent<ComboPuzzleController>().UpdateCombo(comboAdd);

					}
	}
}
