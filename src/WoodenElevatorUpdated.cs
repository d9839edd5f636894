/*
 * Moves an elevator between its start and start + offset in response to a SwitchActivator's
 * events. Those events are subscribed only while a collider is inside the elevator's trigger.
 * StartMoving heads toward the end, and DisableMoving either heads back or halts, depending on
 * goDownOnDisable. FixedUpdate performs the motion, and a child ConstantlyRotate runs during
 * travel with its left flag marking the return direction. A polling coroutine fades the audio out
 * whenever the elevator stops moving along its travel axis. The Player is parented to the elevator
 * through both its trigger and its collisions.
 */
using UnityEngine;
using System.Collections;

public class WoodenElevatorUpdated : MonoBehaviour
{
    public Vector3 offset;
    public SwitchActivator swa;
    public bool goDownOnDisable;

    Vector3 finalPosition;
    Vector3 startPosition;

    bool started;

    AudioSource audio;

    bool firstDirection;
    bool secondDirection;
    bool stop;

    ConstantlyRotate cr;

    void Start()
    {
        if (swa == null)
        {
            // A switch assigned in the inspector is kept; otherwise the first one found in the
            // children is used.
            swa = GetComponentInChildren<SwitchActivator>();
        }
        if (cr == null)
        {
            cr = GetComponentInChildren<ConstantlyRotate>();
        }

        startPosition = transform.position;
        finalPosition = transform.position + offset;
        // The rotator stays off until the first move starts.
        cr.enabled = false;

        audio = GetComponent<AudioSource>();

        StartCoroutine(CheckPositions());
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = gameObject.transform;
        }

        // The subscription happens for any collider, not only the Player, and is removed on exit,
        // so the lever drives the elevator only while something is in the trigger.
        swa.SwitchActivated += StartMoving;
        swa.SwitchDisabled += DisableMoving;
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = null;
        }
        swa.SwitchActivated -= StartMoving;
        swa.SwitchDisabled -= DisableMoving;
    }
    
    bool fadeAudioOnce;
    Vector3 lastPos;
    /// <summary>
    /// Samples the position every 0.1 s. A vertical elevator, with equal start and end x, is judged
    /// by y, and a horizontal one by x; if both coordinates differ, no fade is ever triggered.
    /// </summary>
    IEnumerator CheckPositions()
    {
        while (true)
        {
            lastPos = transform.position;
            yield return new WaitForSeconds(0.1f);

            if (startPosition.x == finalPosition.x)
            {
                // fadeAudioOnce allows one fade-out per stop and is re-armed as soon as the
                // elevator moves again.
                if (transform.position.y == lastPos.y && fadeAudioOnce == false)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", audio));
                    fadeAudioOnce = true;
                }
                if (transform.position.y != lastPos.y)
                {
                    fadeAudioOnce = false;
                }
            }
            else if (startPosition.y == finalPosition.y)
            {
                if (transform.position.x == lastPos.x && fadeAudioOnce == false)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "out", audio));
                    fadeAudioOnce = true;
                }
                if (transform.position.x != lastPos.x)
                {
                    fadeAudioOnce = false;
                }
            }
            yield return new WaitForSeconds(0);
        }
    }

    public float timeTakenDuringLerp;
    float timeStartedLerping;

    void FixedUpdate()
    {
        if (firstDirection)
        {
            float timeSinceStarted = Time.time - timeStartedLerping;
            // Lerp goes from the current position each step, and its factor grows with time; for
            // example, with timeTakenDuringLerp 2, after 1 s each step covers half the remaining
            // gap. Once the factor exceeds 1, Lerp clamps it and the elevator lands exactly on its
            // target.
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
            
            transform.position = Vector3.Lerp(transform.position, finalPosition, percentageComplete);
        }
        else if (secondDirection)
        {
            float timeSinceStarted = Time.time - timeStartedLerping;
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
            
            transform.position = Vector3.Lerp(transform.position, startPosition, percentageComplete);
        }

        // Neither flag is cleared on arrival, so the rotator is switched off here only after
        // DisableMoving halts the elevator without goDownOnDisable.
        if (firstDirection == false && secondDirection == false)
        {
            cr.enabled = false;
        }
    }

    void StartMoving ()
    {
        // Restarting the clock makes each new move begin with a small Lerp factor, so the motion
        // starts gently.
        timeStartedLerping = Time.time;
        

        if (audio.isPlaying == false)
        {
            StartCoroutine(AudioAutoFade.FadeAudio(0.2f, "in", audio));
        }

        firstDirection = true;
        secondDirection = false;

        // During the outward trip the rotator runs with left false; the return trips set left
        // true.
        if (cr.enabled == false || cr.left)
        {
            cr.enabled = true;
            cr.left = false;
        }
        
        started = true;  
    }

    void DisableMoving ()
    {
        // With goDownOnDisable the elevator reverses toward its start; otherwise it stops where it
        // is and the rotator turns off.
        if (goDownOnDisable == true)
        {
            firstDirection = false;
            timeStartedLerping = Time.time;

            secondDirection = true;
            if (audio.isPlaying == false)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(0.2f, "in", audio));
            }

            cr.enabled = true;
            cr.left = true;
        }
        else
        {
            stop = true;
            firstDirection = false;
            secondDirection = false;
            cr.enabled = false;
        }
    }

    void OnCollisionEnter2D (Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Collisions parent the Player just as the trigger does, so standing on a solid
            // surface also carries it along.
            col.gameObject.transform.parent = gameObject.transform;
        }
    }

    void OnCollisionExit2D (Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = null;
        }
    }

    /// <summary>
    /// Sends the elevator back toward its start and turns the lever off.
    /// </summary>
    public void Reset ()
    {
        firstDirection = false;
        timeStartedLerping = Time.time;
        secondDirection = true;
        // The rotator and audio start only if there is distance left to travel back.
        if (transform.position != startPosition)
        {
            cr.enabled = true;
            cr.left = true;

            if (audio.isPlaying == false)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(0.2f, "in", audio));
            }
        }
        // Clearing activated directly lets SwitchActivator's Update detect the change, play the
        // off sound and raise SwitchDisabled to any current subscribers.
        swa.activated = false;
    }
}
