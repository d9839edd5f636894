/*
 * Plays the scripted ending once the player enters the trigger. The entry locks the controls, then
 * timed coroutines show the eyes and hands, lift the player, tear the wings with feathers and
 * sound, throw the player down, fade the black sprites, and finally return movement without jump
 * or glide. The coroutines only set flags and enable objects; FixedUpdate reads those flags to
 * drive SmoothDamp movement, colour lerps and one impulse. The static wingsTornOff flags, here and
 * on EndTalkAct1, are set as soon as the trigger fires.
 */
using UnityEngine;
using System.Collections;

public class EndingBehaviour : MonoBehaviour 
{
	public GameObject rightHand;
	public GameObject leftHand;
	public GameObject eyes;
	public GameObject ply;

	public ParticleSystem featherParticles;
	public ParticleSystem featherParticles2;
	public ParticleSystem portalParticles;
	public ParticleSystem portalParticles2;

	public GameObject[] blacksToFade;

	/// <summary>
	/// One velocity is shared by the three SmoothDamp moves. They never overlap: firstGrab runs
	/// from 6.25 to 7.25 s, playerFall from 11.05 to 11.55 s, and fadeEyes from 11.55 s on.
	/// </summary>
	private Vector3 smoothDampShit = Vector3.zero;
	private float smoothDampFloat;

	private bool firstGrab;
	private bool playerFall;
	private bool fadeEyes;
	private bool fadeEverything;

	private Animator plyAnimator;

	private bool once = true;

	public GameObject hopeLight;

	private bool hopeToPly;

	public AudioSource rainSong;
	public AudioSource bossShowsUp;
	public AudioSource wingTorn;

	private bool gravityDoYourShit;
    private bool gravityOnce;

    public static bool wingsTornOff;

    private bool doThisShit;

	void Start () 
	{
		plyAnimator = ply.GetComponent<Animator>();
	}

	void FixedUpdate () 
	{
		// Between entry and the grab, horizontal velocity is zeroed every physics step so the
		// player drops straight down without the falling animation.
		if (!firstGrab && doThisShit)
		{
			ply.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, ply.GetComponent<Rigidbody2D>().velocity.y);
            plyAnimator.SetBool("jumpingDown", false);
		}

		if (firstGrab)
        {
			// Smooth time is 17.8 × 0.02 = 0.356 s at a 0.02 s fixed step. The body is kinematic
			// from FirstHand on, so only this call moves it.
			ply.transform.position = Vector3.SmoothDamp(ply.transform.position, new Vector3(275.97f, 39.977f, -1f), ref smoothDampShit, Time.deltaTime * 17.8f);
		}

		if (playerFall)
        {
			// Smooth time is 7.5 × 0.02 = 0.15 s, so this move is quicker than the lift.
			ply.transform.position = Vector3.SmoothDamp(ply.transform.position, new Vector3(276, 40.906f, -1f), ref smoothDampShit, Time.deltaTime * 7.5f);
		}

		if (fadeEyes)
        {
			eyes.transform.position = Vector3.SmoothDamp(eyes.transform.position, new Vector3(eyes.transform.position.x, 48.32f, eyes.transform.position.z), ref smoothDampShit, Time.deltaTime * 100f);
		}

		if (fadeEverything)
        {
			for (int i = 0; i < blacksToFade.Length; i++)
			{
				// With t = 5 × 0.02 = 0.1, each step closes 10% of the remaining gap to
				// transparent black. After the 2 s before DestroyBlacks, that is about 100 steps.
				blacksToFade[i].GetComponent<SpriteRenderer>().color = Color.Lerp(blacksToFade[i].GetComponent<SpriteRenderer>().color, new Color32(0, 0, 0, 0), Time.deltaTime * 5f);
			}
		}

        if (gravityDoYourShit)
        {
            ply.GetComponent<Rigidbody2D>().isKinematic = false;
            // The flag is cleared below, so this pair of impulses fires once. Because they scale
            // by the step, at 0.02 s they are 0.02 down and 0.26 left.
            ply.GetComponent<Rigidbody2D>().AddForce(Vector2.down * Time.deltaTime, ForceMode2D.Impulse);
            ply.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 13f * Time.deltaTime, ForceMode2D.Impulse);
            gravityDoYourShit = false;
        }
	}

    void OnTriggerEnter2D(Collider2D col)
    {
		// once and the disabled collider both keep the sequence from starting twice.
		if (col.tag == "Player" && once)
        {
            doThisShit = true;
            col.gameObject.GetComponent<PlayerBehaviour>().ResetPlayerAnimations();
            col.gameObject.GetComponent<AudioSource>().enabled = false;
            // Gravity scale and the glide collider are reset so a player who was gliding falls
            // normally before the grab.
            col.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1f;
            col.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, col.gameObject.GetComponent<Rigidbody2D>().velocity.y);
            col.gameObject.GetComponent<PlayerBehaviour>().ResetPlayerColliderFromGliding();
			PlayerBehaviour.canPlyMove = false;
			PlayerBehaviour.notMovingButAnimating = true;
			// Timeline from entry: eyes at 0.5 s, first hand at 4 s, grab at 6.25 s, second hand
			// at 7.25 s, wings at 9.2 and 10.95 s, fall at 11.05 s, thrown at 11.55 s, control
			// back at 19.85 s.
			StartCoroutine(FirstHand());
			StartCoroutine(EyesWake());
			plyAnimator.SetBool("lookUp", true);

			once = false;

			GetComponent<BoxCollider2D>().enabled = false;
			CameraFollowPlayer.followPlayerStatic = false;

            wingsTornOff = true;
            EndTalkAct1.wingsTornOff = true;
		}
    }

	private IEnumerator EyesWake()
    {
		yield return new WaitForSeconds(0.5f);

        StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in", bossShowsUp));

		eyes.SetActive(true);
	}

	private IEnumerator FirstHand()
	{
		yield return new WaitForSeconds(4f);

		// Kinematic from here, so gravity cannot pull the player away while the hand and
		// SmoothDamp hold it.
		ply.GetComponent<Rigidbody2D>().isKinematic = true;
		rightHand.SetActive(true);

		StartCoroutine(GrabPlayerUp());
	}

	private IEnumerator GrabPlayerUp()
	{
		yield return new WaitForSeconds(2.25f);

		plyAnimator.SetBool("grabbed", true);

        // Clearing this flag stops FixedUpdate from zeroing velocity once the lift takes over.
        doThisShit = false;
		firstGrab = true;

		StartCoroutine(StartSecondHand());
	}

	private IEnumerator StartSecondHand()
	{
		yield return new WaitForSeconds(1f);

		firstGrab = false;

		portalParticles.Play();
		leftHand.SetActive(true);

		// Both coroutines start together. The wing pull fires 1.95 s later and the fall starts 3.8
		// s later.
		StartCoroutine(ThrowPlayerBitchAway());
		StartCoroutine(PullWingFirst());
	}

	private IEnumerator PullWingFirst()
	{
		yield return new WaitForSeconds(1.95f);

		// Emit sends out 200 particles at once, rather than relying on the system's own emission.
		featherParticles.Emit(200);
		wingTorn.Play();

		StartCoroutine(PullWingSecond());
		StartCoroutine(SecondPortal());
	}

	private IEnumerator SecondPortal()
	{
		yield return new WaitForSeconds(0.5f);

		portalParticles2.Play();
		// The second portal starts and the first stops 0.5 s after the first wing is torn.
		portalParticles.Stop();
	}

	private IEnumerator PullWingSecond()
	{
		yield return new WaitForSeconds(1.75f);

		wingTorn.Play();

		featherParticles2.Emit(200);
	}

	private IEnumerator ThrowPlayerBitchAway()
	{
		yield return new WaitForSeconds(3.8f);

		playerFall = true;

		StartCoroutine(GravityDoYourShit());
	}

	private IEnumerator GravityDoYourShit()
	{
		yield return new WaitForSeconds(0.5f);

		// The throw turns on gravity through the one-shot impulse in FixedUpdate, and starts the
		// eye movement and the boss music fade-out.
		plyAnimator.SetBool("thrown", true);
		portalParticles2.Stop();

		playerFall = false;
		fadeEyes = true;
		PlayerBehaviour.canPlyMove = false;

		gravityDoYourShit = true;

		StartCoroutine(GroundImpact());
		StartCoroutine(Progleda());
        StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", bossShowsUp));
	}

	private IEnumerator GroundImpact()
	{
		yield return new WaitForSeconds(0.4f);

		plyAnimator.SetBool("groundImpact", true);
	}

	private IEnumerator Progleda()
    {
		yield return new WaitForSeconds(2f);

		plyAnimator.SetBool("progleda", true);

        StartCoroutine(AudioAutoFade.FadeAudio(1f, "in", rainSong));

        StartCoroutine(HopeLightPomogne());
	}

	private IEnumerator HopeLightPomogne()
	{
		// 6 s after the player looks up, the right hand disappears and the black sprites start
		// fading.
		yield return new WaitForSeconds(6f);

		plyAnimator.SetBool("podigneGore", true);
		fadeEverything = true;
		rightHand.SetActive(false);

		StartCoroutine(DestroyBlacks());
		StartCoroutine(FadeEverything());
	}

	private IEnumerator DestroyBlacks()
	{
		// The fade lerp stops before the black objects are destroyed.
		yield return new WaitForSeconds(2f);

		fadeEverything = false;
		foreach (var item in blacksToFade)
        {
			Destroy(item.gameObject);
		}
	}

	private IEnumerator FadeEverything()
	{
		yield return new WaitForSeconds(0.3f);

		// At 0.3 s into the fade, movement returns at moveSpeed 20, but jumping and gliding stay
		// off.
		PlayerBehaviour.canPlyMove = true;
		PlayerBehaviour.notMovingButAnimating = false;
		ply.GetComponent<PlayerBehaviour>().moveSpeed = 20f;
		ply.GetComponent<Rigidbody2D>().isKinematic = false;

		PlayerBehaviour.canJump = false;
		PlayerBehaviour.canGlide = false;

		leftHand.SetActive(false);
		eyes.SetActive(false);
		CameraFollowPlayer.followPlayerStatic = true;

		StartCoroutine(DestroySelf());
	}

	private IEnumerator DestroySelf()
    {
		yield return new WaitForSeconds(4f);

		GetComponent<BoxCollider2D>().enabled = false;
	}
}
