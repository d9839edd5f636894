/*
 * Sets a sound's volume in steps, based on how far the player is from the edges of this object's
 * box collider. Inside the trigger the volume is at its maximum. Outside it, there are up to four
 * lower levels, and past the last step the sound is silent.
 */
using UnityEngine;

public class SoundEffectFades : MonoBehaviour
{
	public GameObject player;
	public AudioSource soundToPlay;
	public float minimalDistance; // zone where sound has maximum volume
	public float distanceStep; // distance between each volume fade step
	public float maxVolume;
	public float volumeStep;

	private float playerDistanceX;
	private float playerDistanceY;
	private BoxCollider2D bxCol;
	private Vector3 colLeftBottom;
	private Vector3 colRightTop;
	private bool insideCollider = false;
	// Use this for initialization
	void Start ()
	{
		bxCol = GetComponent<BoxCollider2D>();
		// The world-space corners are computed once at Start, so the zone doesn't follow the
		// object if it moves or scales later.
		colLeftBottom = transform.TransformPoint(bxCol.offset - bxCol.size * 0.5f);
		colRightTop = transform.TransformPoint(bxCol.offset + bxCol.size * 0.5f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A distance is measured only while the player is beyond that edge; between the edges it
		// is 0, and the volume follows the larger of the two.
		if (player.transform.position.x <= colLeftBottom.x && insideCollider == false)
		{
			playerDistanceX = Mathf.Abs(colLeftBottom.x - player.transform.position.x);
		}
		else if (player.transform.position.x >= colRightTop.x && insideCollider == false)
		{
			playerDistanceX = Mathf.Abs(colRightTop.x - player.transform.position.x);
		}
		else
		{
			playerDistanceX = 0;
		}
		if (player.transform.position.y <= colLeftBottom.y && insideCollider == false)
		{
			playerDistanceY = Mathf.Abs(colLeftBottom.y - player.transform.position.y);
		}
		else if (player.transform.position.y >= colRightTop.y && insideCollider == false)
		{
			playerDistanceY = Mathf.Abs(colRightTop.y - player.transform.position.y);
		}
		else
		{
			playerDistanceY = 0;
		}

		if (insideCollider == true)
		{
			soundToPlay.volume = maxVolume;
		}
		else if (playerDistanceX <= minimalDistance && playerDistanceY <= minimalDistance)
		{
			soundToPlay.volume = maxVolume;
		}
		else if (playerDistanceX <= minimalDistance + distanceStep && playerDistanceY <= minimalDistance + distanceStep)
		{
			soundToPlay.volume = maxVolume - volumeStep;
		}
		else if (playerDistanceX <= minimalDistance + distanceStep * 2 && playerDistanceY <= minimalDistance + distanceStep * 2)
		{
			soundToPlay.volume = maxVolume - volumeStep*2;
		}
		else if (playerDistanceX <= minimalDistance + distanceStep * 3 && playerDistanceY <= minimalDistance + distanceStep * 3)
		{
			soundToPlay.volume = maxVolume - volumeStep*3;
		}
		else if (playerDistanceX <= minimalDistance + distanceStep * 4 && playerDistanceY <= minimalDistance + distanceStep * 4)
		{
			soundToPlay.volume = maxVolume - volumeStep*4;
		}
		else
		{
			// Once the player is more than minimalDistance + 4 × distanceStep away on either axis,
			// the sound is silenced.
			soundToPlay.volume = 0;
		}

		print(soundToPlay.volume);
	}

	void OnTriggerEnter2D(Collider2D col) 
	{
		if (col.gameObject.tag == "Player")
		{
			insideCollider = true;
		}
	}

	/// <summary>
	/// Leaving the trigger turns the distance measurement back on from the next frame.
	/// </summary>
	void OnTriggerExit2D(Collider2D col) 
	{
		if (col.gameObject.tag == "Player")
		{
			insideCollider = false;
		}
	}
}
