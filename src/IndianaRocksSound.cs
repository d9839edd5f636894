/*
 * Plays a random clip from rockSounds when this rock collides while it is not kinematic. Further
 * sounds are then blocked for a third of that clip's length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

public class IndianaRocksSound : MonoBehaviour {

    AudioSource audio;
    Rigidbody2D rb;
    public bool dontPlayAgain;
    bool watchForGround;

    public AudioClip[] rockSounds;
    float length;
    bool canPlay;

	// Use this for initialization
	void Start () {
        canPlay = true;
        audio = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody2D>();
	}

    void OnCollisionEnter2D(Collision2D col) {
        // Kinematic rocks make no sound, which includes rocks parked by IndianaJonesRemoveRocks.
        if (!rb.isKinematic)
        {
            if (canPlay)
            {
                // The int overload gives an index from 0 to Length-1. rockSounds needs at least
                // one clip, because an empty array yields 0 and the next line's index fails.
                int random = Random.Range(0, rockSounds.Length);
                length = rockSounds[random].length;
                    
                for (int i = 0; i < rockSounds.Length; ++i)
                {
                    if (i == random)
                    {
                        StartCoroutine(CheckToPlay());
                        audio.clip = rockSounds[i];
                        audio.Play();
                        canPlay = false;
                    }
                }
            }
        }
    }

    IEnumerator CheckToPlay(){
        // For example, a 1.2 s clip allows the next impact sound after 0.4 s. Playing on the same
        // source then replaces the clip that is still sounding.
        yield return new WaitForSeconds(length/3);
        canPlay = true;
    }
}
