/*
 * Drives the first boss phase. Start plays the intro clip, lowers and spins both side platforms
 * for three seconds before destroying them, and caches portal-slot checkers from five children and
 * stalagmite checkers from seven. When the intro clip stops, StartFight loops the idle animation
 * and starts SpawnArms. SpawnArms reschedules itself, opens a portal every 1.5 to 2 seconds while
 * shouldSpawnArms is set, and plays a special attack every fifth round. Update waits for the
 * static BossFightPortalBehaviour.shouldStartEarthquake flag, then runs the shake, stalagmites,
 * audio and particles for eight seconds, and StartAgain resumes the arm rounds two seconds later.
 */
using UnityEngine;
using System.Collections;

public class BossFightSequence1 : MonoBehaviour {

	public GAF.Core.GAFMovieClip boss;

	public GameObject leftPlatformDown;
	public GameObject rightPlatformDown;

	//array of all needed placeholders for portal
	public GameObject sequence1Placeholders;
	/// <summary>
	/// Portal slots, indexed in the child order of sequence1Placeholders; Start fills them, and
	/// GetChild throws if there are fewer children than slots.
	/// </summary>
	private BossFightPlayerChecker[] pc;


	public GameObject sequence1Stalagmites;
	private BossFightPlayerChecker[] stalagmitePc;

	private bool shouldSpawnArms;
	private int armRound;
	private bool startedStalagmites;
	private bool earthquakeOnce;

	private int middleStalagmiteCount;
	private int lastStalagmite;
	public ParticleSystem earthquakeParticles;

	private bool onceStart;

	private float earhquakeTimer;
	private bool stalagmitesStartOnce;

	public AudioSource evilLaugh;
	public AudioSource[] rezanje;
	bool bossOver;


	//start fight, set anim
	void Start () {
		boss.setSequence ("Intro", true);
		boss.on_stop_play += StartFightCallback;
		

		//initialize arrays
		pc = new BossFightPlayerChecker[5];
		stalagmitePc = new BossFightPlayerChecker[7];

		iTween.MoveBy (leftPlatformDown, iTween.Hash("amount", new Vector3(0,-4,0), "time", 3, "easetype", iTween.EaseType.easeInOutQuad));
        // Only this tween calls back; both tweens last 3 seconds, so DestroyPlatforms removes both
        // platforms once they finish moving.
        iTween.MoveBy(rightPlatformDown, iTween.Hash("amount", new Vector3(0, -4, 0), "time", 3, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "DestroyPlatforms", "oncompletetarget", gameObject));
		leftPlatformDown.GetComponentInChildren<ConstantlyRotate> ().enabled = true;
		rightPlatformDown.GetComponentInChildren<ConstantlyRotate> ().enabled = true;

		//fill out the array with the components of every child
		for (int i = 0; i < 5; i++) {
			pc[i] = sequence1Placeholders.transform.GetChild(i).GetComponent<BossFightPlayerChecker>();
		}
		for (int i = 0; i < 7; i++) {
			stalagmitePc[i] = sequence1Stalagmites.transform.GetChild(i).GetComponent<BossFightPlayerChecker>();
		}

	}

	void StartFightCallback(GAFInternal.Core.IGAFMovieClip _clip)
	{
		StartFight ();
		boss.on_stop_play -= StartFightCallback;
	
	}

    public void DestroyPlatforms()
    {
        Destroy(leftPlatformDown);
        Destroy(rightPlatformDown);
    }

	//dont start fight until animation is over
	void StartFight()
	{
		if (!onceStart) {
			shouldSpawnArms = true;
			armRound = -1;
			boss.setSequence ("Idle", true);
			boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.Loop);
			StartCoroutine (SpawnArms ());
			onceStart = true;
		}
	}

	void  BackToIdleCallback(GAFInternal.Core.IGAFMovieClip _clip)
	{
		boss.setSequence ("Idle", true);
		boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.Loop);

		boss.on_stop_play -= BackToIdleCallback;
	}


	/// <summary>
	/// The loop never ends by itself: each pass starts a fresh instance, and shouldSpawnArms only
	/// skips the spawning, so the chain stops only when Unity stops the object's coroutines.
	/// </summary>
	IEnumerator SpawnArms()
	{
		//boss doesnt react instantly
		float time = Random.Range(1.5f, 2f);
		yield return new WaitForSeconds (time);

		int index = ChooseIndex ();

		if (shouldSpawnArms) {
			armRound++;

			//add round counter to crate a cycle of special attack.
			if (armRound % 5 == 0 && armRound != 0) {
				print ("VRATITI OVDE NA 10");
				shouldSpawnArms = false;
				evilLaugh.Play ();

				boss.setSequence ("Special Attack", true);
				boss.setAnimationWrapMode (GAFInternal.Core.GAFWrapMode.Once);
				boss.on_stop_play += BackToIdleCallback;

				StartCoroutine (SpawnSpecial ());

				// Clearing the static flag drops any earlier request, so only a later one starts
				// an earthquake, and earthquakeOnce lets Update accept it.
				earthquakeOnce = false;
				BossFightPortalBehaviour.shouldStartEarthquake = false;
			}

			//every third start in succesion
			else if (armRound % 3 == 0) {
				// Only the first slot whose checker reports here is used: it gets the portal if
				// free, otherwise the slot ChooseIndex picked does; if no checker reports here,
				// this round opens nothing.
				rezanje [Random.Range (0, rezanje.Length)].Play ();
				for (int i = 0; i < 5; i++) {
					if (pc [i].here) {
						if (pc [i].free) {
							pc [i].SpawnPortal (false, 1);
						} else {
							pc [index].SpawnPortal (false, 1);
						}
						break;
					}
				}
			} else {
				pc [index].SpawnPortal (false, 1);
			}

		}
		StartCoroutine (SpawnArms ());
	}

	IEnumerator SpawnSpecial()
	{
		yield return new WaitForSeconds (1.5f);
		// The integer overload excludes 4, so slot 4 always gets a portal and exactly four of the
		// five slots open.
		int randomNot = Random.Range (0, 4);
		for (int i = 0; i < 5; i++) {	
			if (i != randomNot) {
				pc [i].SpawnPortal (true, 1);
			}
		}

	}

	/// <summary>
	/// Returns a random slot from 0 to 3 when it is free, otherwise the first free slot found, and
	/// 0 when none is free.
	/// </summary>
	int ChooseIndex()
	{
		int startFrom = Random.Range (0, 4);
		if (pc [startFrom].free) {
			return startFrom;
		}
		int startSearchFromLess = Random.Range (0, 1);

		if (startSearchFromLess == 0) {
			for (int i = 0; i < 5; i++) {
				if (pc [i].free) {
					return i;
				}
			}
		} else {
			for (int i = 4; i > -1; i--) {
				if (pc [i].free) {
					return i;
				}
			}
		}
		return 0;
	}

	int ChooseIntexStalagmite()
	{
		// Picks 0 to 5; once the count passes 2, that is on the third middle pick, each pick is
		// forced to an edge slot until the count is reset.
		int startFrom = Random.Range (0, 6);
		if (startFrom == 2 || startFrom == 3 || startFrom == 4) {
			middleStalagmiteCount++;
		}
		if (middleStalagmiteCount > 2) {
			int startSearchFromLess = Random.Range (0, 1);

			if (startSearchFromLess == 0) {
				startFrom = Random.Range (0, 1);
			} else {
				startFrom = Random.Range (5, 6);
			}
		}

		// A repeat of the last pick is drawn again once from Range(0, 6).
		if (lastStalagmite == startFrom) {
			startFrom = Random.Range (0, 6);
		}
		lastStalagmite = startFrom;
		return startFrom;
	}


	IEnumerator GenerateStalagmites()
	{
		yield return new WaitForSeconds (1.5f);
		if (startedStalagmites) {
			int index = ChooseIntexStalagmite ();
			stalagmitePc [index].SpawnStalagmite (1);
		}
		StartCoroutine (GenerateStalagmites ());
	}

	void Update()
	{

		//start earthquake, set vars
		if (BossFightPortalBehaviour.shouldStartEarthquake && !earthquakeOnce) {
			BossFightPortalBehaviour.shouldStartEarthquake = false;
			GetComponent<EarthquakeScript> ().StartEarthquake ();
			earthquakeOnce = true;

			startedStalagmites = true;
			middleStalagmiteCount = 0;

			if (!stalagmitesStartOnce) {
				StartCoroutine (GenerateStalagmites ());
				stalagmitesStartOnce = true;
			}

			if (!GetComponent<AudioSource> ().isPlaying) {
				StartCoroutine (AudioAutoFade.FadeAudio(0.5f, "in", GetComponent<AudioSource>()));
			}

			earthquakeParticles.Play ();


		}


		if (startedStalagmites) {
			earhquakeTimer += Time.deltaTime;
		}
		//stop earthquake, reset vars
		if (earhquakeTimer >= 8) {
			StopStalagmites ();
			earthquakeParticles.Stop ();
			earthquakeOnce = false;
			earhquakeTimer = 0;

			if (GetComponent<AudioSource> ().isPlaying) {
				StartCoroutine (AudioAutoFade.FadeAudio(0.5f, "out", GetComponent<AudioSource>()));
			}

			GetComponent<EarthquakeScript> ().shake = 0;

		}
	}


	public void StopStalagmites()
	{
		// OnDisable also calls this, and Unity will not start coroutines on an inactive object,
		// hence both activeSelf checks.
		if (gameObject.activeSelf) {
			StartCoroutine (AudioAutoFade.FadeAudio(0.5f, "out", GetComponent<AudioSource>()));
		}

		startedStalagmites = false;
		middleStalagmiteCount = 0;
		earthquakeParticles.Stop ();

		//restart arm cycle
		if (gameObject.activeSelf) {
			StartCoroutine (StartAgain ());
		}
	}

	/// <summary>
	/// Resumes arm rounds after a 2-second pause; the -1 reset puts the next special attack at
	/// round 5 again.
	/// </summary>
	IEnumerator StartAgain()
	{
		yield return new WaitForSeconds (2f);
		armRound = -1;
		shouldSpawnArms = true;
	}

	void OnDisable()
	{
		StopStalagmites ();
		earthquakeParticles.Stop ();
		GetComponent<EarthquakeScript> ().shake = 0;
		shouldSpawnArms = false;
	}

}
