/*
 * Runs one boss portal. After a delay of 0.7 s, or 2.7 s when special, it plays the child arm's
 * GAF clip, and when the arm reports hit, a special portal sets the static shouldStartEarthquake
 * flag. When the arm clip stops, the portal stops its particles, waits 0.5 s, frees the parent
 * BossFightPlayerChecker if there is one, and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GAF.Core;
using GAF.Objects;
using System;

public class BossFightPortalBehaviour : MonoBehaviour
{
    public int gravity;
    public bool special;

    GameObject arm;
    BossFightArmBehaviour armB;

    bool once;

    public static bool shouldStartEarthquake;

    void Start()
    {
        // The arm must be the first child, and the stop event of its clip starts the teardown
        // through DestroyUsCallback.
        arm = transform.GetChild(0).gameObject;
        arm.GetComponent<GAFMovieClip>().on_stop_play += new Action<GAFInternal.Core.IGAFMovieClip>(DestroyUsCallback);
        armB = GetComponentInChildren<BossFightArmBehaviour>();

        StartCoroutine(Fall());

        if(gravity == -1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }
    }

    IEnumerator Fall()
    {
        if (!special)
        {
            yield return new WaitForSeconds(0.7f);
        }
        else
        {
            yield return new WaitForSeconds(2.7f);
        }

        arm.GetComponent<GAFMovieClip>().play();
    }

    void Update()
    {
        if(armB.hit && !once)
        {
            StartCoroutine(FallBack());
            // once limits the hit handling to a single run, because hit stays true after the arm
            // strikes.
            once = true;

            if (special)
            {
                if (!shouldStartEarthquake)
                {
                    shouldStartEarthquake = true;
                }
            }

        }
    }

    IEnumerator FallBack()
    {
        yield return new WaitForSeconds(0.3f);
    }

    void DestroyUsCallback(GAFInternal.Core.IGAFMovieClip _clip)
    {
        DestroyUs();
    }

    public void DestroyUs()
    {
        GetComponent<ParticleSystem>().Stop();
        StartCoroutine(Finish());
    }

    IEnumerator Finish()
    {
        yield return new WaitForSeconds(0.5f);
        if (GetComponentInParent<BossFightPlayerChecker>() != null)
        {
            GetComponentInParent<BossFightPlayerChecker>().free = true;
        }
        Destroy(gameObject);
    }

}
