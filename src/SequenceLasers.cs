/*
 * Each time the object is enabled, a coroutine fires the lasers in array order, one every
 * delayBetween seconds, then wraps back to the first; three lasers fire as 0, 1, 2, 0, 1 and so
 * on. counter isn't reset, so re-enabling resumes from where it stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SequenceLasers : MonoBehaviour {

    public LaserController[] lasers;
    public bool loop;
    public float delayBetween;

    int counter;
    int maxCounter;

    float timeElapsed;

    void OnEnable()
    {
        maxCounter = lasers.Length;
        StartCoroutine(FireLaser());
    }

    IEnumerator FireLaser()
    {
        while(true)
        {
            yield return new WaitForSeconds(delayBetween);
            lasers[counter].Fire();
            counter += 1;
            if(counter >= maxCounter)
            {
                counter = 0;
            }
        }
    }
}
