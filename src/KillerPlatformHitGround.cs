using UnityEngine;

public class KillerPlatformHitGround : MonoBehaviour {

	PlatformTweener pt;

	/// <summary>
	/// pt is cached for later use.
	/// </summary>
	void Start()
	{
		pt = GetComponent<PlatformTweener> ();
	}

	void PlayAudio()
	{
		GetComponent<AudioSource>().Play();
	}

	void OnCollisionEnter2D(Collision2D col)
	{
	}
}
