using UnityEngine;
using GAF.Core;

/// <summary>
/// Starts the clip at a random frame so that several copies in one scene do not animate in step.
/// </summary>
public class PlayOnRandomFrame : MonoBehaviour {

	GAFMovieClip movieClip;
	float maxFrame;

	// Use this for initialization
	void Start ()
	{
		movieClip = GetComponent<GAFMovieClip> ();
		maxFrame = movieClip.getFramesCount ();
		// Frames are numbered from 1; the integer Random.Range excludes its upper bound, so for 10
		// frames the start frame is 1 to 10.
		movieClip.gotoAndPlay ((uint)Random.Range (1, (int)maxFrame + 1));
	}
}
