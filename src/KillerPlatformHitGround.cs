using UnityEngine;

public class KillerPlatformHitGround : MonoBehaviour {

	PlatformTweener pt;

	/// <summary>
	/// The sound plays each time the tweener reports that the platform has gone down.
	/// </summary>
	void Start()
	{
		pt = GetComponent<PlatformTweener> ();
		pt.GoneDown += PlayAudio;
	}

	void PlayAudio()
	{
		GetComponent<AudioSource>().Play();
	}

	void OnCollisionEnter2D(Collision2D col)
	{
	}
}
