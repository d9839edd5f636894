/*
 * Runs the opening cutscene when the player first walks into this trigger, unless a saved
 * preference says to skip it. Entry freezes player control and starts a chain of coroutines, each
 * of which waits a fixed time and then starts the next. In order, the flowers bloom, the
 * butterflies and title play, the hope light arrives and speaks, picks the player up, brightens,
 * puts them down and speaks again. FixedUpdate acts on the state flags those coroutines set, and
 * Update waits for CutsceneDialog to finish each dialogue before moving on. The last step gives
 * control back and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class IntroTriggerBehaviour : MonoBehaviour {

	public GameObject[] flowers;
	public GameObject[] butterflies;
    public GameObject[] stabiljke;
    public GameObject cameraButterfly1;
    public GameObject cameraButterfly2;
    public NaslovBehavior naslov;
    public GameObject hopeLight;
	private GameObject player;
	private bool goToPlayer;
	private bool playerPickUp;
	private bool brightUp;
	private bool slightBrightUp;
	private bool playerPutDown;
    private bool stabiljkeColor;
	private Vector3 center;
	private float brightnessVel;
	private Vector3 vecVel = Vector3.zero;
	private bool playIntro;
	private bool hopeLightDoneTalking;
	private bool callOnce;
	private bool hopeLightDoneTalking2;
	private bool callOnce2;
	private bool addedSentencesOnce;
	private bool startedTalking2;
	public AudioSource cveceAudio;
	public AudioSource introMusic;
	public GameObject fadeCube;
	bool volumeDown;

	// Use this for initialization
	void Start () {
		// The world-space point the player and hope light are carried to during the pickup.
		center =new Vector3 (23.25f, 22.5f, -1f);
        // A stored value of 1 skips the intro: the fade cube and this object are disabled, so the
        // trigger never fires.
        if (PlayerPrefs.GetFloat("NePustajIntroAnimaciju") == 1f)
        {
			playIntro = false;
			fadeCube.SetActive(false);
            this.gameObject.SetActive(false);
        }
        else
        {
			playIntro = true;

        }

	}
	
	// Update is called once per frame
	void Update () {
		// addedSentencesOnce ties this check to the first dialogue, and callOnce keeps GivesWings
		// from being started again on later frames.
		if (addedSentencesOnce && CutsceneDialog.doneTalking && !hopeLightDoneTalking && !callOnce) {
						StartCoroutine (GivesWings ());
						callOnce = true;
				}
				// startedTalking2 and hopeLightDoneTalking2 are set together in HopeLightTalk3, so
				// this waits for the second dialogue to finish. callOnce2 makes sure LetPlyMove
				// starts only once.
				if (startedTalking2 && CutsceneDialog.doneTalking && hopeLightDoneTalking2 && !callOnce2) {
						StartCoroutine (LetPlyMove ());
						callOnce2 = true;
				}
	
	}

	void FixedUpdate(){
		if (goToPlayer) {
						slightBrightUp = true;
				
						// Trails the light 0.2 below the player and 8 higher in z. The SmoothDamp
						// smooth time is scaled by the frame step.
						hopeLight.transform.position = Vector3.SmoothDamp (hopeLight.transform.position, player.transform.position - new Vector3 (0f, 0.2f, -8), ref vecVel, Time.deltaTime * 50);
				}
		// Brightness eases toward 0.3 while slightBrightUp is set. Otherwise it eases toward 0.05,
		// unless the pickup branch below is driving it.
		if (slightBrightUp) {
						hopeLight.GetComponent<LensFlare> ().brightness = Mathf.SmoothDamp (hopeLight.GetComponent<LensFlare> ().brightness, 0.3f, ref brightnessVel, Time.deltaTime * 10f);
				} else if (!slightBrightUp && !playerPickUp) {
						hopeLight.GetComponent<LensFlare> ().brightness = Mathf.SmoothDamp (hopeLight.GetComponent<LensFlare> ().brightness, 0.05f, ref brightnessVel, Time.deltaTime * 10f);
				}

		if (playerPickUp) {
			// The light and the player share vecVel, so both SmoothDamp calls read and write the
			// same velocity state.
			hopeLight.transform.position = Vector3.SmoothDamp (hopeLight.transform.position, center + new Vector3(0f, -0.2f, 8), ref vecVel, Time.deltaTime * 25);
			player.transform.position = Vector3.SmoothDamp (player.transform.position, center , ref vecVel, Time.deltaTime * 25);
			// BrightenUp sets brightUp for 0.8 s, which pulses the brightness toward 0.7 before it
			// drops back toward 0.3.
			if(brightUp)
				hopeLight.GetComponent<LensFlare>().brightness = Mathf.SmoothDamp(hopeLight.GetComponent<LensFlare>().brightness, 0.7f, ref brightnessVel, Time.deltaTime * 10f);
			else{
				hopeLight.GetComponent<LensFlare>().brightness = Mathf.SmoothDamp(hopeLight.GetComponent<LensFlare>().brightness, 0.3f, ref brightnessVel, Time.deltaTime * 10f);
			}
				

				}

		if (playerPutDown) {
			// Sets the light down 0.4 above the landing point and lowers the player to y 21 at the
			// same x.
			hopeLight.transform.position = Vector3.SmoothDamp (hopeLight.transform.position, new Vector3 (23.24885f, 20.32658f + (0.4f), 8f), ref vecVel, Time.deltaTime * 25);
			player.transform.position = Vector3.SmoothDamp (player.transform.position, new Vector3 (23.24885f, 21f, -1f) , ref vecVel, Time.deltaTime * 25);
				}
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Player") {

			// playIntro is false only when the skip preference was found, and in that case Start
			// has already disabled this object.
			if(playIntro){
			player = col.gameObject;
			player.GetComponent<PlayerBehaviour> ().ResetPlayerAnimations ();
			player.GetComponent<AudioSource> ().enabled = false;




			// Blocks input while the player keeps animating. StartAnimations clears
			// notMovingButAnimating after one second, then iTween walks the player to this
			// trigger's x.
			PlayerBehaviour.canPlyMove = false;
			PlayerBehaviour.canGlide = true;
			PlayerBehaviour.notMovingButAnimating = true;
			StartCoroutine (StartAnimations ());
			StartCoroutine(AudioAutoFade.FadeAudio (0.8f, "out", introMusic));

			}

		}
	}

	IEnumerator StartAnimations(){

		yield return new WaitForSeconds (1f);
		PlayerBehaviour.notMovingButAnimating = false;
		iTween.MoveTo (player, new Vector3 (this.transform.position.x, player.transform.position.y, player.transform.position.z), 2f);
		yield return new WaitForSeconds (2f);
        // Records in PlayerPrefs that the flowers bloomed, then opens each flower.
        PlayerPrefs.SetInt("FlowersBloomed", 1);
		for(int i = 0; i < flowers.Length; i++){
			flowers[i].GetComponent<AnimatedFlowersNew>().Open();
				}
		StartCoroutine(AudioAutoFade.FadeAudio (0.1f, "in", cveceAudio));
        stabiljkeColor = true;
		StartCoroutine (StartButterflies (2f));
		CameraFollowPlayer.followPlayerStatic = false;
		// Disabling the collider keeps later trigger entries from restarting the cutscene.
		this.GetComponent<BoxCollider2D> ().enabled = false;

	}

	/// <summary>
	/// Starts the camera butterflies, whose chain leads on to the title and the hope light, then
	/// plays every child clip of each butterfly group.
	/// </summary>
	IEnumerator StartButterflies(float delay){
		yield return new WaitForSeconds (delay);
		StartCoroutine (ButterflyCamera1 ());
        for (int j = 0; j < butterflies.Length; j++)
        {
            for (int i = 0; i < butterflies[j].transform.childCount; i++)
            {
                butterflies[j].transform.GetChild(i).gameObject.GetComponent<GAF.Core.GAFBakedMovieClip>().play();
            }
			
        }
	}

	IEnumerator ButterflyCamera1(){
		yield return new WaitForSeconds(0.5f);
		cameraButterfly1.GetComponent<GAF.Core.GAFBakedMovieClip>().play();
		StartCoroutine(ButterflyCamera2());
	}

	IEnumerator ButterflyCamera2()
	{
		yield return new WaitForSeconds(0.4f);
		cameraButterfly2.GetComponent<GAF.Core.GAFBakedMovieClip>().play();
		StartCoroutine(Naslov());
	}

	IEnumerator Naslov(){
		yield return new WaitForSeconds (1f);
		naslov.fadeIn = true;
		StartCoroutine (HopeLightComesIn ());
	}

	/// <summary>
	/// Shows the hope light after nine seconds, then starts its first dialogue two seconds later.
	/// </summary>
	IEnumerator HopeLightComesIn(){
		yield return new WaitForSeconds (9f);
		HopeLightAppear.hopeLightShowUp = true;
		volumeDown = true;
		StartCoroutine (HopeLightStartTalking ());

	}

	IEnumerator HopeLightStartTalking(){


		yield return new WaitForSeconds (2f);
				// Queues three English lines, then calls DialogChangeLanguage for this dialogue
				// before talking starts. Setting addedSentencesOnce also arms the first check in
				// Update.
				if (!addedSentencesOnce) {
						CutsceneDialog.SetSubtitles("Beautiful, caring world, right?");
						CutsceneDialog.SetSubtitles("But don't be fooled, danger lies ahead!");
						CutsceneDialog.SetSubtitles("You'll need your wings for this journey.");
						DialogChangeLanguage.Level1_HopeLightTalk2();
						CutsceneDialog.StartTalking ();
						addedSentencesOnce = true;
				}
	}

	/// <summary>
	/// Making the player kinematic stops gravity and collisions from moving them while FixedUpdate
	/// carries them. HopeLightReturn undoes this.
	/// </summary>
	IEnumerator GivesWings(){
		yield return new WaitForSeconds (0.1f);
				hopeLight.GetComponent<HopeLightAppear> ().enabled = false;
		player.GetComponent<Rigidbody2D> ().isKinematic = true;
		goToPlayer = true;
				StartCoroutine (PickUpPlayer ());
		
		}

	/// <summary>
	/// Timeline from here: 2.5 s approach, 2 s lift at brightness 0.3, 0.8 s at 0.7, 1 s put-down,
	/// then 2 s until the light and physics are restored.
	/// </summary>
	IEnumerator PickUpPlayer(){
		yield return new WaitForSeconds (2.5f);
			goToPlayer = false;
			playerPickUp = true;
			StartCoroutine(BrightenUp());
		}
	
	IEnumerator BrightenUp(){
		yield return new WaitForSeconds (2f);
			brightUp = true;
			StartCoroutine (BrightenDown ());
		}

	IEnumerator BrightenDown(){
		yield return new WaitForSeconds (0.8f);
			brightUp = false;
			StartCoroutine(PutDownPlayer());
		

	}

	IEnumerator PutDownPlayer(){
		yield return new WaitForSeconds (1f);
				playerPickUp = false;
			playerPutDown = true;
		StartCoroutine (HopeLightReturn ());
		}

	IEnumerator HopeLightReturn(){
		yield return new WaitForSeconds (2f);
				slightBrightUp = false;
			hopeLight.GetComponent<HopeLightAppear> ().enabled = true;
		player.GetComponent<Rigidbody2D> ().isKinematic = false;
		// Clears any velocity left on the body, so the player starts still once physics resumes.
		player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				playerPutDown = false;
		StartCoroutine (HopeLightTalk3 ());
		}

	IEnumerator HopeLightTalk3(){
		yield return new WaitForSeconds (2.5f);
		CutsceneDialog.SetSubtitles ("There we go! Now keep going...");
		DialogChangeLanguage.Level1_HopeLightTalk3();
		CutsceneDialog.StartTalking ();
				startedTalking2 = true;
				// Both flags are set at the same moment, so the second check in Update waits only
				// for CutsceneDialog.doneTalking.
				hopeLightDoneTalking2 = true;


		
	}

	/// <summary>
	/// Restores movement, camera follow and player audio, clears hopeLightShowUp, and removes this
	/// trigger for good.
	/// </summary>
	IEnumerator LetPlyMove(){
		yield return new WaitForSeconds (0.2f);
		slightBrightUp = false;
			PlayerBehaviour.canPlyMove = true;

			CameraFollowPlayer.followPlayerStatic = true;
			HopeLightAppear.hopeLightShowUp = false;
			player.GetComponent<AudioSource>().enabled = true;
			Destroy (this.gameObject);
		
		}



}
