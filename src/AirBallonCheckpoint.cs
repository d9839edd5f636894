/*
 * When the player or balloon enters this trigger, it writes the BalloonListensCheckpoints
 * preference (1 normally, 0 when stopFollowing is set). AirBalloonControls reads that preference
 * in Start to choose where the balloon spawns. The trigger also fades in the flight music if it
 * isn't already playing.
 */
using UnityEngine;

public class AirBallonCheckpoint : MonoBehaviour {
    
    Vector3 pos;
    public bool stopFollowing;

    public AudioSource flightSong;
	
	void Start () 
	{
        pos = this.transform.position;
	}
	
	void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" || col.gameObject.tag == "Balloon")
        {
            if(!stopFollowing)
            {
                if(PlayerPrefs.GetFloat("BalloonListensCheckpoints") != 1)
                {
                    PlayerPrefs.SetFloat("BalloonListensCheckpoints", 1f);
                }
            }
            if(stopFollowing)
            { 
                PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0f);
            }

            if(!flightSong.isPlaying)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(1f, "in", flightSong));
            }
        }
    }
}
