/*
 * Runs the second boss phase, and Start caches three portal checkers and five stalagmite checkers
 * for each of two parts. Once the switch is activated, Update hides the portal, freezes the player
 * and slides both transition platforms 15 units right over 8 seconds; StartSecondSequence then
 * restores the portal and movement. The static continueFight flag starts SpawnArms, which opens a
 * portal every 2.5 to 3 seconds and a special attack every fourth round, using the second part's
 * slots when BossHealth.health is 1. A set shouldStartEarthquake flag halts the arms and runs
 * stalagmites for 10 seconds before StopStalagmites resumes them. MoveBossDown and MoveBossUp
 * chain clip-stop handlers that flip the boss and return it to idle.
 */
using UnityEngine;
using System.Collections;

public class BossFightSequence2 : MonoBehaviour {

	public GAF.Core.GAFMovieClip boss;
	public Transform positionUp;
	public Transform positionDown;

	public SwitchActivator swa;
	bool transitionOnce;
	//platforms used for transition
	public GameObject transitionPlatform1;
	public GameObject transitionPlatform2;

	//portals that need to be destroyed
	public GameObject portal1;
	public GameObject portal2;

	//array of all needed placeholders for portal for the 1st and 2nd part of second sequence
	public GameObject sequence2Placeholders;
	public GameObject sequence2Placeholders2;
	BossFightPlayerChecker[] pc;
	BossFightPlayerChecker[] pc2;

	//same for the stalagmites
	public GameObject sequence2Stalagmites;
	public GameObject sequence2Stalagmites2;
	BossFightPlayerChecker[] stalagmitesPC;
	BossFightPlayerChecker[] stalagmitesPC2;

	//bool to send from previous script to tell this script to continue fight
	public static bool continueFight;
	bool continueOnce;

	bool shouldSpawnArms;
	int armRound;
	bool earthquakeOnce;
	public ParticleSystem earthquakeParticles;
	bool startedStalagmites;
	bool stalagmitesStartOnce;

	public GameObject portal;
	float earthquakeTimer;

	public bool special;




	void Start () {
		
		//initialize arrays
		pc = new BossFightPlayerChecker[3];
		pc2 = new BossFightPlayerChecker[3];
		stalagmitesPC = new BossFightPlayerChecker[5];
		stalagmitesPC2 = new BossFightPlayerChecker[5];

		//fill out the array with the components of every child
		for (int i = 0; i < 3; i++) {
			pc[i] = sequence2Placeholders.transform.GetChild(i).GetComponent<BossFightPlayerChecker>();
		}
		for (int i = 0; i < 3; i++) {
			pc2[i] = sequence2Placeholders2.transform.GetChild(i).GetComponent<BossFightPlayerChecker>();
		}

		for (int i = 0; i < 5; i++) {
			stalagmitesPC[i] = sequence2Stalagmites.transform.GetChild(i).GetComponent<BossFightPlayerChecker>();
		}
		for (int i = 0; i < 5; i++) {
			stalagmitesPC2[i] = sequence2Stalagmites2.transform.GetChild(i).GetComponent<BossFightPlayerChecker>();
		}


	}

	void Update()
	{
		//start transition to part 2
		if (swa.activated && !transitionOnce) {
			portal.SetActive (false);

			//move to right
			transitionPlatform2.SetActive (true);
			// Player movement stays frozen until StartSecondSequence runs at the end of the
			// 8-second slide.
			PlayerBehaviour.canPlyMove = false;
            iTween.MoveBy(transitionPlatform2, iTween.Hash("amount", new Vector3(15, 0, 0), "time", 8, "easetype", iTween.EaseType.easeInOutQuad));
            // Only this tween calls back; both share the same distance and duration, so the two
            // platforms arrive together.
            iTween.MoveBy(transitionPlatform1, iTween.Hash("amount", new Vector3(15, 0, 0), "time", 8, "oncomplete", "StartSecondSequence", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
			transitionOnce = true;
		}

		//start 2nd part 
		if (continueFight && !continueOnce) {
			armRound = -1;
			shouldSpawnArms = true;
			StartCoroutine (SpawnArms ());
			continueOnce = true;
		}

		//set vars
		if (BossFightPortalBehaviour.shouldStartEarthquake && !earthquakeOnce) {
			// Unlike the first phase, arm spawning stops as soon as an earthquake starts and
			// resumes only through StartAgain.
			shouldSpawnArms = false;
			BossFightPortalBehaviour.shouldStartEarthquake = false;
			GetComponent<EarthquakeScript> ().StartEarthquake ();
			earthquakeOnce = true;
			startedStalagmites = true;
			// As in phase 1, only one GenerateStalagmites loop ever runs.
			if (!stalagmitesStartOnce) {
				StartCoroutine (GenerateStalagmites ());
				stalagmitesStartOnce = true;
			}

			if (!GetComponent<AudioSource> ().isPlaying) {
				StartCoroutine (AudioAutoFade.FadeAudio(0.5f, "in", GetComponent<AudioSource>()));
			}

			earthquakeParticles.Play ();
		}

		//set time
		if (startedStalagmites) {
			// Runs on every frame of the earthquake, so portal1 and portal2 are reactivated if
			// anything turns them off in the meantime.
			EnablePortals ();
			earthquakeTimer += Time.deltaTime;

		}

		//reset timer and stop earthquake
		if (earthquakeTimer >= 10) {
			StopStalagmites ();
			earthquakeParticles.Stop ();
			earthquakeOnce = false;
			earthquakeTimer = 0;
			special = false;

			if (GetComponent<AudioSource> ().isPlaying) {
				StartCoroutine (AudioAutoFade.FadeAudio(0.5f, "out", GetComponent<AudioSource>()));
			}

			GetComponent<EarthquakeScript> ().shake = 0;
		}


	}

	public void StopStalagmites()
	{
		StartCoroutine (AudioAutoFade.FadeAudio(0.5f, "out", GetComponent<AudioSource>()));

		startedStalagmites = false;
		earthquakeParticles.Stop ();
		StartCoroutine (StartAgain ());
	}
		
	IEnumerator StartAgain()
	{
		yield return new WaitForSeconds (0.8f);
		armRound = -1;
		shouldSpawnArms = true;
	}

	public void StartSecondSequence()
	{
		portal.SetActive (true);
		// Only the first platform is destroyed; the second one stays in place.
		Destroy (transitionPlatform1);
		PlayerBehaviour.canPlyMove = true;
	}

	public void MoveBossDown()
	{
		// Flips the boss in three steps: this OUT clip plays once, BossRotationDown then turns and
		// repositions the boss and plays IN, and SetIdleAnim returns it to the idle loop; canHarm
		// stays false until the flip.
		boss.setSequence ("Shift Side OUT", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.Once);

		boss.on_stop_play += BossRotationDown;
		MotherfuckingBossBehaviour.canHarm = false;
	}

	void BossRotationDown(GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.on_stop_play -= BossRotationDown;
		boss.setSequence ("Shift Side IN", true);
		boss.on_stop_play += SetIdleAnim;

		// A z angle of 180 turns the boss upside down; BossRotationUp sets it back to 0 along with
		// the matching upper position.
		boss.transform.rotation = Quaternion.Euler (new Vector3 (boss.transform.rotation.x, boss.transform.rotation.y, 180));
		boss.transform.localPosition = new Vector3 (1.59f, -7.24f, 5);

		MotherfuckingBossBehaviour.canHarm = true;
	}

	void BossRotationUp(GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.on_stop_play -= BossRotationUp;
		boss.setSequence ("Shift Side IN", true);
		boss.on_stop_play += SetIdleAnim;

		boss.transform.rotation = Quaternion.Euler(new Vector3(boss.transform.rotation.x, boss.transform.rotation.y, 0));
		boss.transform.localPosition = new Vector3(-5.629066f, 4.860001f, 5);

		MotherfuckingBossBehaviour.canHarm = true;
	}

	public void MoveBossUp()
	{
		boss.setSequence ("Shift Side OUT", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.Once);

		boss.on_stop_play += BossRotationUp;

		MotherfuckingBossBehaviour.canHarm = false;
	}

	/// <summary>
	/// Removes itself and both rotation handlers in case either is still subscribed.
	/// </summary>
	void SetIdleAnim(GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.setSequence ("Idle", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.Loop);

		boss.on_stop_play -= SetIdleAnim;
		boss.on_stop_play -= BossRotationUp;
		boss.on_stop_play -= BossRotationDown;
	}

	public void CanHarmAgain()
	{
		MotherfuckingBossBehaviour.canHarm = true;

	}

	IEnumerator SpawnArms()
	{
		float time = Random.Range(2.5f, 3f);
		yield return new WaitForSeconds (time);
		// The loops go on once the boss dies and switches this off, but spawn nothing more.
		if (shouldSpawnArms && enabled) {

			int index = ChooseIndex ();

			armRound++;
			//add round counter to crate a cycle of special attack.
			if (armRound % 4 == 0 && armRound != 0) {
				special = true;
				shouldSpawnArms = false;

				boss.setSequence ("Special Attack", true);
				boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.Once);
				boss.on_stop_play += SetIdleAnim;
				StartCoroutine (SpawnSpecial ());

				earthquakeOnce = false;
				BossFightPortalBehaviour.shouldStartEarthquake = false;


			} else if (BossHealth.health != 1) {
				pc [index].SpawnPortal (false, -1);
			} else {
				pc2 [index].SpawnPortal (false, 1);

			}

		}
		StartCoroutine (SpawnArms ());
	}

	IEnumerator SpawnSpecial()
	{
		yield return new WaitForSeconds (1f);
		// After a one-second delay, opens a portal in all three slots of the current part.
		for (int i = 0; i < 3; i++) {
			if (BossHealth.health != 1) {
				pc [i].SpawnPortal (true, -1);
			} else {
				pc2 [i].SpawnPortal (true, 1);
			}
		}

		EnablePortals ();
	}

	public void EnablePortals()
	{
		portal1.SetActive (true);
		portal2.SetActive (true);
	}

	int ChooseIndex()
	{
		// The slots SpawnArms will use: the second part's at health 1.
		BossFightPlayerChecker[] slots = BossHealth.health != 1 ? pc : pc2;
		// Random.Range(0, 3) yields 0 to 2; if that slot is taken, the first free one is returned,
		// and 0 when none is free.
		int startFrom = Random.Range (0, 3);
		if (slots [startFrom].free) {
			return startFrom;
		}
		int startSearchFromLess = Random.Range (0, 1);

		if (startSearchFromLess == 0) {
			for (int i = 0; i < 3; i++) {
				if (slots [i].free) {
					return i;
				}
			}
		} else {
			for (int i = 3; i > -1; i--) {
				if (slots [i].free) {
					return i;
				}
			}
		}
		return 0;
	}

	IEnumerator GenerateStalagmites()
	{
		yield return new WaitForSeconds (1.5f);
		if (startedStalagmites && enabled) {
			// Any of the five stalagmite slots can be picked, without the first phase's middle or
			// repeat balancing.
			int stalagmite = Random.Range (0, 5);
			if (BossHealth.health != 1) {
				stalagmitesPC [stalagmite].SpawnStalagmite (-1);
			} else {
				stalagmitesPC2 [stalagmite].SpawnStalagmite (1);
			}
		}

		StartCoroutine (GenerateStalagmites ());
	}

}
