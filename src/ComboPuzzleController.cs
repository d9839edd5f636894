/*
 * Tracks a sequence of characters reported by child switches, and opens a door once the sequence
 * matches a target string in full. Each switch calls UpdateCombo on trigger entry. UpdateCombo
 * appends the character and compares the sequence so far with desiredCombo position by position.
 * On the first mismatch it resets the sequence and all child switches. Update turns a full-length
 * sequence with no mismatch into success. FixedUpdate then raises the door, turns the lamp green,
 * and plays a sound and removes the box once.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Puzzle/ComboPuzzleController")]
public class ComboPuzzleController : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every controller instance, and Start clears it.
	/// </summary>
	public static string comboString;
	[Header("Koji niz charova treba da bude da se aktivira")]
	public string desiredCombo;
	public GameObject lamp;
	public GameObject door;
	bool success;
	bool wrongCombo;
	Vector3 doorStartPos;
	Component[] switches;
	AudioSource audio;
	bool playAudioOnce;
    public GameObject boxDestroy;

	// Use this for initialization
	void Start () {
		comboString = string.Empty;
		doorStartPos = door.transform.position;
		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// Checking the length is enough, because UpdateCombo empties the string on any mismatch. A
		// string that reaches full length has therefore matched every position.
		if (comboString.Length == desiredCombo.Length && !wrongCombo) {
						success = true;
				}
	}

	void FixedUpdate () {
		if(success){
		// Lerp with a per-frame factor eases the door toward one unit above its start position,
		// moving less each step as it gets closer.
		door.transform.position = Vector3.Lerp (door.transform.position, doorStartPos + new Vector3(0f, 1f, 0f), 0.9f * Time.deltaTime);
		lamp.GetComponent<SpriteRenderer>().color = new Color32(0, 255, 0, 255);
			if(!playAudioOnce){
				audio.Play ();
				playAudioOnce = true;
                boxDestroy.GetComponent<PickableObject>().dontRespawn = true;
				boxDestroy.GetComponent<PickableObject>().Die();
				}
			}
	}
	public void UpdateCombo(char c){
		if (success) { return; }
		comboString += c;
					// Rechecks the whole prefix on each call. For example, with desiredCombo
					// "ABC", the input A then B passes indices 0 and 1, while A then C fails at
					// index 1 and clears everything.
					for(int i = 0; i < comboString.Length && i < desiredCombo.Length; i++){
							if(comboString[i] == desiredCombo[i]){
							lamp.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
							wrongCombo = false;
					} else {
							wrongCombo = true;
							lamp.GetComponent<SpriteRenderer>().color = new Color32(255, 0, 0, 255);
							// Clearing the string and turning off lerpColor on every child switch
							// returns the puzzle to its starting state, and the switches fade back
							// to white.
							comboString = string.Empty;
							switches = GetComponentsInChildren<ComboPuzzleSwitches>();
							foreach(ComboPuzzleSwitches csp in switches){
								csp.lerpColor = false;
							}
							break;
						}
					}
				}
}
