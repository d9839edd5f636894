/*
 * Implements a spring-back lever. The action button turns it on when the Player is inside the
 * trigger and not carrying an object. The first physics step while it is on starts Reset, which
 * turns it off again 1.1 s later with the off sound. FixedUpdate eases the handle toward the on or
 * off pose.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Environment/SwitchToggler")]

public class SwitchToggler : MonoBehaviour
{
    public bool activated;
    public Transform handle;
    public bool insideTrigger;
    

    /// <summary>
    /// Ensures only one Reset coroutine is pending per activation; Reset clears it again.
    /// </summary>
    bool resetOnce;

    public AudioSource leverOn;
    public AudioSource leverOff;
    bool playOnceOn;



    /// <summary>
    /// A single velocity is shared by both SmoothDamp calls, so a reversal starts from whatever
    /// speed the handle already has.
    /// </summary>
    Vector3 smoothDampVel = Vector3.zero;


    void OnEnable()
    {
        Button_Action.ActionButtonPressed += SwitchAction;
    }

    void OnDisable()
    {
        Button_Action.ActionButtonPressed -= SwitchAction;
    }

    void SwitchAction()
    {
        // The button can only turn the lever on; turning off happens solely through Reset.
        if (PlayerBehaviour.pickedUpObject == false && insideTrigger && activated == false)
        {
            activated = true;

            if (playOnceOn == false)
            {
                leverOn.Play();
                playOnceOn = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (activated)
        {
            // The smooth time is deltaTime * 30; with a 0.02 s step that is about 0.6 s to settle
            // at x = 0.7.
            handle.localPosition = Vector3.SmoothDamp(handle.localPosition, new Vector3(0.7f, handle.localPosition.y, handle.localPosition.z), ref smoothDampVel, Time.deltaTime * 30);
            handle.localRotation = Quaternion.Slerp(handle.localRotation, Quaternion.Euler(new Vector3(handle.localRotation.x, handle.localRotation.y, -30)), Time.deltaTime * 2);
            
            if (resetOnce == false)
            {
                resetOnce = true;
                StartCoroutine(Reset());
            }
        }
        if (activated == false)
        {
            handle.localPosition = Vector3.SmoothDamp(handle.localPosition, new Vector3(-0.7f, handle.localPosition.y, handle.localPosition.z), ref smoothDampVel, Time.deltaTime * 30);
            handle.localRotation = Quaternion.Slerp(handle.localRotation, Quaternion.Euler(new Vector3(handle.localRotation.x, handle.localRotation.y, 30)), Time.deltaTime * 2);
        }
    }
    
    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            insideTrigger = true;
        }
    }

    void OnTriggerExit2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            insideTrigger = false;
        }
    }

    /// <summary>
    /// Because Reset clears activated, any script polling the toggler sees it on for about 1.1 s
    /// per press.
    /// </summary>
    IEnumerator Reset()
    {
        yield return new WaitForSeconds(1.1f);
        activated = false;
        resetOnce = false;
        leverOff.Play();
        playOnceOn = false;
    }
}
