/*
 * Scrolls the credits upward and, once they pass y = 3200, runs the ending and then loads scene
 * index 2 through AutoFade.
 */
using System.Collections;
using UnityEngine;

public class RollCredits : MonoBehaviour {

	public bool scroll;
	bool once;
	public GameObject IfAllHopePiecesCollected, levelFade, ply, friend, text;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	/// <summary>
	/// The credits move 0.55 units per physics step, which is 27.5 units/s at 50 steps a second.
	/// The once flag stops the coroutine from starting more than once.
	/// </summary>
	void FixedUpdate () 
	{
		if (scroll)
			transform.position += new Vector3 (0f, 0.55f, 0f);
		if (transform.position.y >= 3200f && !once)
		{
			scroll = false;
			StartCoroutine (LoadMainMenu ());
			once = true;
		}
	}

	IEnumerator LoadMainMenu ()
	{
		// The extra scene runs only if its object is assigned and at least 5 hope pieces are
		// saved.
		if (IfAllHopePiecesCollected != null && PlayerPrefs.GetInt ("HopePiecesTotal") >= 5)
		{
			yield return new WaitForSeconds (1.5f);
			Camera.main.orthographicSize = 4f;
			ply.SetActive (false);
			friend.SetActive (false);
			iTween.FadeTo (levelFade, 0f, 1f);
			IfAllHopePiecesCollected.SetActive(true);
			text.SetActive (false);
		}
		yield return new WaitForSeconds (5f);
        AutoFade.LoadLevel(2, 1f, 0.5f, new Color32(0,0,0,255));
	}

}
