using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FinalCollider")]
public class FinalCollider : MonoBehaviour {

	/// <summary>
	/// Static, so it survives scene reloads. Once true, the trigger will not fire again.
	/// </summary>
	public static bool hopeProceed;
	public GameObject trapDoor;
	GameObject ply;
	Animator pAnim;
	bool openOnce;
	bool startedTalking;
	public AudioSource hopeVoice;
	bool instantiateDoorOnce;
	
	// Use this for initialization
	void Start () 
	{
		// Objects named Player and HopeLight must exist at start.
		ply = GameObject.Find("Player");
		openOnce = false;
		pAnim = ply.GetComponent<Animator>();
		hopeVoice = GameObject.Find("HopeLight").GetComponent<AudioSource>();
	}

	void Update()
	{
		// Until the dialog finishes, the player is held still every frame.
		if(startedTalking)
		{
			if(CutsceneDialog.doneTalking)
			{
				Mobile_PlayerBehaviourInterphase.canPlyMove = true;
				if(pAnim.GetBool("lookDown"))
					pAnim.SetBool("lookDown", false);
				if(!hopeProceed)
					hopeProceed = true;
				// Speeds up the trap door animation, then removes this object, which ends these
				// checks.
				trapDoor.GetComponent<Animator>().speed = 2;
				Destroy(gameObject);
			}
			else
				Mobile_PlayerBehaviourInterphase.canPlyMove = false;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// openOnce limits the cutscene to a single run even if the trigger fires again.
		if(col.tag == "Player" && !hopeProceed && !openOnce)
		{
			//nekada je collider stvarno male velicine, iskljuci se treba da se smage da se baci svetlo na ses-a
			GetComponent<BoxCollider2D>().size = new Vector2(1.8f, GetComponent<BoxCollider2D>().size.y);
			if(!instantiateDoorOnce)
			{
				// The trap door spawns at a fixed world position, not relative to this collider; trapDoor
				// then holds the spawned door, which Update speeds up.
				trapDoor = Instantiate(trapDoor, new Vector3(2.3f, -0.26f,0), Quaternion.identity);
				StartCoroutine(ShowSubtitles());
				instantiateDoorOnce = true;
			}
			pAnim.SetBool("moving", false);
			pAnim.SetBool("jumping", false);
			pAnim.SetBool("jumpingDown", false);
			// The touching collider can belong to the player or a child, so the sound on the
			// player object is stopped either way.
			if(col.name == "Player")
				col.gameObject.GetComponent<AudioSource>().Stop();
			else
				col.transform.parent.GetComponent<AudioSource>().Stop();
			Mobile_PlayerBehaviourInterphase.canPlyMove = false;
			openOnce = true;
			// hopeProceed turns true after 3 s whether or not the dialog has ended.
			StartCoroutine(DoorOpens());
			pAnim.SetBool("lookDown", true);
			// The player looks down for 2.8 s.
			StartCoroutine(LookUp());
		}
	}
	IEnumerator LookUp()
	{
		yield return new WaitForSeconds(2.8f);
		pAnim.SetBool("lookDown", false);
	}
	IEnumerator DoorOpens()
	{
		yield return new WaitForSeconds(3);
		hopeProceed = true;
	}
	IEnumerator ShowSubtitles()
	{
		yield return new WaitForSeconds(0.1f);
		CutsceneDialog.SetSubtitles("Here we go, follow me now!");
		DialogChangeLanguage.Interphase_HopeLightTalk2();
		CutsceneDialog.StartTalking();
		startedTalking = true;
	}
}
