/*
 * Keeps the boss's health in a static field set to 5 in Start, which BossFightSequence2 reads to
 * choose its part. Every frame, Update hides the fire for the current value and plays a groan once
 * per value, alternating between two sounds.
 */
using UnityEngine;

public class BossHealth : MonoBehaviour {

	public GAF.Core.GAFMovieClip boss;
	 
	public static int health;

	//fire on the boss that represents the health
	public GameObject fire1;
	public GameObject fire2;
	public GameObject fire3;
	public GameObject fire4;
	public GameObject fire5;

	//bosses parts sequence 2
	[Header("For setting up sequence 2")]
	public GameObject transitionPlatform;
	public EdgeCollider2D portalDontFall;
	bool seq2once;
	bool seq3once;
	public PickableObject portalHandheld;

	//sounds
	public AudioSource[] ughs;
	bool ughOnce1;
	bool ughOnce2;
	bool ughOnce3;
	bool ughOnce4;
	bool ughOnce5;

	public GameObject sequence1;


	void Start () {
		health = 5;
	}
	

	void Update () {
		if (health == 4) {
			if (!ughOnce1) {
				ughs [0].Play ();
				ughOnce1 = true;
			}
			fire1.SetActive (false);
		} else if (health == 3) {
			if (!ughOnce2) {
				ughs [1].Play ();
				ughOnce2 = true;
			}
			fire2.SetActive (false);
		} else if (health == 2) {
			if (!ughOnce3) {
				ughs [0].Play ();
				ughOnce3 = true;
			}
			fire3.SetActive (false);
		} else if (health == 1) {
			if (!ughOnce4) {
				ughs [1].Play ();
				ughOnce4 = true;
			}
			fire4.SetActive (false);
		} else if (health == 0) {
			if (!ughOnce5) {
				ughs [0].Play ();
				ughOnce5 = true;
				// At 0 the first sequence is deactivated only once, while portalHandheld.Die runs
				// on every frame that health stays at 0.
				sequence1.SetActive (false);
			}
			portalHandheld.Die ();
			fire5.SetActive (false);
		}
	}
}
