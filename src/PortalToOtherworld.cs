/*
 * A portal in each act's first level. It hides itself once that act's otherworld is complete. On
 * player entry it opens a door, freezes the player, lifts them with iTween and, when the move
 * ends, calls LevelLoader.Load with the current build index. Entering also deletes the act's intro
 * flag, and with that flag missing Otherworld_Camera starts with cameraMove false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PortalToOtherworld : MonoBehaviour {
	public GameObject door;

	GameObject ply;
	
	bool entered;

	void Start()
	{	
		if(SceneManager.GetActiveScene().name == "ACT I - Level I" && PlayerPrefs.GetFloat("ACTI_otherworldComplete") == 1f)
		{
			gameObject.SetActive(false);
		}
		if(SceneManager.GetActiveScene().name == "ACT II - Level I" && PlayerPrefs.GetFloat("ACTII_otherworldComplete") == 1f)
		{
			gameObject.SetActive(false);
		}
		if(SceneManager.GetActiveScene().name == "ACT III - Level I" && PlayerPrefs.GetFloat("ACTIII_otherworldComplete") == 1f)
		{
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{	
		if(col.gameObject.tag == "Player")
		{	
			entered = true;

			ply = col.gameObject;
			door.SetActive (true);
			door.GetComponent<Animator> ().speed = 1.5f;
			PlayerBehaviour.canPlyMove = false;
			PlayerBehaviour.DisablePlayerSound ();
			// Kinematic, so gravity and collisions don't move the body while iTween drives it.
			ply.GetComponent<Rigidbody2D>().isKinematic = true;
			CameraFollowPlayer.followPlayerStatic = false;

			if(!ply.GetComponent<PlayerBehaviour>().Grounded())
			{
				ply.GetComponent<Animator> ().SetBool ("jumpingDown", false);
				ply.GetComponent<Animator> ().SetBool ("gliding", false);
				ply.GetComponent<Animator> ().SetBool ("jumping", true);
			}

			else
			{
				ply.GetComponent<PlayerBehaviour>().ResetPlayerAnimations();
			}

			// The rise height depends on the act: 4.5, 3.5 or 2.5 units.
			Hashtable ht = new Hashtable ();
			if(SceneManager.GetActiveScene ().name == "ACT I - Level I")
			{
				ht.Add("amount", new Vector3(0f, 4.5f, 0f));
				if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") == 1f)
				{
					PlayerPrefs.DeleteKey("NePustajIntroAnimacijuOtherworldLevel1");
				}
			}

			if(SceneManager.GetActiveScene ().name == "ACT II - Level I")
			{
				ht.Add("amount", new Vector3(0f, 3.5f, 0f));
					if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") == 1f)
				{
					PlayerPrefs.DeleteKey("NePustajIntroAnimacijuOtherworldLevel2");
				}
			}

			if(SceneManager.GetActiveScene ().name == "ACT III - Level I")
			{
				ht.Add("amount", new Vector3(0f, 2.5f, 0f));
					if(PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") == 1f)
				{
					PlayerPrefs.DeleteKey("NePustajIntroAnimacijuOtherworldLevel3");
				}
			}

			// The rise waits 2.5 s and lasts 6 s. iTween finds SetPlyAnim and OnComplete on this
			// object by name, so renaming them breaks the callbacks.
			ht.Add("delay", 2.5f);
			ht.Add ("time", 6);
			ht.Add("onstart", "SetPlyAnim");
			ht.Add("onstarttarget", gameObject);
			ht.Add("oncomplete", "OnComplete");
			ht.Add("oncompletetarget", gameObject);

			iTween.MoveBy (col.gameObject, ht);
		}
	}

	public void SetPlyAnim()
	{
		ply.GetComponent<Animator> ().SetBool ("jumping", true);
	}

	public void OnComplete()
	{
		// Deleting the saved position makes GetPositionFromPrefsOtherworld return the origin until
		// a new checkpoint is touched.
		CheckpointsGeneralOtherworld.ClearCheckPointsOtherworld ();
		LevelLoader.Load (SceneManager.GetActiveScene().buildIndex);
	}
}
