/*
 * Closes a door behind the player. On level index 3, entering the trigger disables the player's
 * colliders, lowers gravity and closes the door 1.5 s later. Thunder follows 1 s after that and
 * the level reloads after 2 s more. On other levels, leaving the trigger disables the door
 * colliders, closes the door, and destroys its parent 4 s after the close.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/DestroyColliders")]
public class DestroyColliders : MonoBehaviour {

	GameObject ply;
	Animator anim;
	Rigidbody2D plyRB;
	bool jumpOut;
	public BoxCollider2D leftDoor;
	public BoxCollider2D rightDoor;

	// Use this for initialization
	void Start () 
	{
		ply = GameObject.Find("Player");
		anim = transform.parent.GetComponent<Animator>();
		plyRB = ply.GetComponent<Rigidbody2D>();
		if(Application.loadedLevel != 3)
		{
			jumpOut = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Level 3 is handled on entry; other levels are handled on exit.
		if(col.gameObject.tag== "Player" && Application.loadedLevel == 3 )
		{
			ply.GetComponent<BoxCollider2D>().enabled = false;
			ply.GetComponent<CircleCollider2D>().enabled = false;
			ply.GetComponent<CircleCollider2D>().enabled = false;
			ply.GetComponentInChildren<Collider2D>().enabled = false;
			// A low gravity scale with colliders off lets the player sink slowly instead of
			// dropping.
			plyRB.gravityScale = 0.1f;
			StartCoroutine(CloseDoor());
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player" && Application.loadedLevel != 3)
		{
			leftDoor.enabled = rightDoor.enabled = false;
			StartCoroutine(CloseDoor());
		}
	}

	IEnumerator CloseDoor()
	{
		yield return new WaitForSeconds(1.5f);
		anim.SetBool("closeDoor", true);
		if(Application.loadedLevel == 3)
		{
			StartCoroutine(LastThunder());
			// doneTalking makes sure the next dialog line is queued once; it runs on
			// CoroutineManager rather than on this object.
			if(!CutsceneDialog.doneTalking)
			{
				CoroutineManager.Core.startCoroutine(CutsceneDialog.NextLine());
				CutsceneDialog.doneTalking= true;
			}
		}
		else
			StartCoroutine(DestroyDoor());
	}

	IEnumerator LastThunder()
	{
		yield return new WaitForSeconds(1);
		ThunderBehaviour.changeBoyAndPly = true;
		ThunderBehaviour.strike = true;
		StartCoroutine(EndLevel());
	}

	IEnumerator EndLevel()
	{
		yield return new WaitForSeconds(2);
		PlayerPrefs.DeleteKey("NePustajIskakanjeVise");
		// This reloads the current level index instead of moving to another level.
		LevelLoader.Load(Application.loadedLevel);
	}

	IEnumerator DestroyDoor()
	{
		yield return new WaitForSeconds(4);
		Destroy(transform.parent.gameObject);
	}


}
