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
		// Random.Range with floats returns a value from 0 up to and including maxFrame, and the
		// cast truncates it, so for 10 frames the start index is 0 to 10.
		movieClip.gotoAndPlay ((uint)Random.Range (0f, maxFrame));
	}
}
