/*
 * When the player enters its trigger, the hand waits a random 0 to 1.3 seconds, then eases 0.75
 * units up from its start position and fades in its sound the first time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieHandBehavior : MonoBehaviour
{

    private bool goUp;
    private Vector3 finalDestination;
    private float randomNumber;
    private bool playedSoundOnce;

    private Vector3 smoothDampVel = Vector3.zero;

    void Start()
    {
        finalDestination = transform.position + new Vector3(0, 0.75f, 0);
        randomNumber = Random.Range(0, 1.3f);
        randomNumber = Random.Range(0, 1.3f);
    }

    void FixedUpdate()
    {
        if (goUp)
        {
            // The smooth time is Time.deltaTime * 30, about 0.6 s at the default 0.02 s fixed
            // step, and smoothDampVel carries the velocity between steps.
            transform.position = Vector3.SmoothDamp(transform.position, finalDestination, ref smoothDampVel, Time.deltaTime * 30);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            StartCoroutine(RandomTime());
        }
    }

    IEnumerator RandomTime()
    {
        yield return new WaitForSeconds(randomNumber = Random.Range(0, 1.3f));
        goUp = true;

        if (!playedSoundOnce)
        {
            StartCoroutine(AudioAutoFade.FadeAudio(0.4f, "in", GetComponent<AudioSource>()));
            playedSoundOnce = true;
        }
    }
}
