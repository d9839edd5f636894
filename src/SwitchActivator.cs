/*
 * Implements a two-way lever that the player toggles with the action button while standing in its
 * trigger. Update watches for changes in activated and plays the matching sound once per change.
 * It also raises SwitchActivated or SwitchDisabled, so other code may set activated directly and
 * still trigger the events. FixedUpdate eases the handle toward the on or off pose, and
 * oneTimeLever locks the lever after its first change.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Environment/SwitchActivator")]

public class SwitchActivator : MonoBehaviour
{
    public bool activated;
    public Transform handle;
    public bool insideTrigger;
    public bool canUseSwitch = true;

    public AudioSource leverOn;
    public AudioSource leverOff;
    /// <summary>
    /// Records the last state Update reacted to, so each change of activated is handled once.
    /// </summary>
    bool playOnceOn;

    //for single time use
    public bool oneTimeLever;

    public delegate void SwitchActivatedEventHandler();
    public delegate void SwitchDisabledEventHandler();

    /// <summary>
    /// Raised from Update, not from SwitchAction, so setting activated from another script also
    /// fires these events.
    /// </summary>
    public event SwitchActivatedEventHandler SwitchActivated;
    public event SwitchDisabledEventHandler SwitchDisabled;

    void OnSwitchActivated()
    {
        if (SwitchActivated != null)
        { SwitchActivated(); }

        // A one-time lever stops accepting button presses after the first change, though activated
        // can still be set from code.
        if (oneTimeLever == true) { canUseSwitch = false; }
    }

    void OnSwitchDisabled()
    {
        if (SwitchDisabled != null)
        { SwitchDisabled(); }

        if (oneTimeLever == true) { canUseSwitch = false; }
    }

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
        // A press flips the state only while the Player is inside the trigger and is not carrying
        // an object; otherwise nothing happens.
        if (PlayerBehaviour.pickedUpObject == false && activated == false && insideTrigger && canUseSwitch)
        {
            activated = true;
        }
        else
        if (PlayerBehaviour.pickedUpObject == false && activated && insideTrigger && canUseSwitch)
        {
            activated = false;
        }
    }

    void Update()
    {
        // Comparing activated with playOnceOn detects each edge: on-to-off plays leverOff and
        // raises SwitchDisabled, and off-to-on does the reverse.
        if (activated)
        {
            if (playOnceOn == false)
            {
                leverOn.Play();
                playOnceOn = true;
                OnSwitchActivated();
            }
        }
        else
        {
            if (playOnceOn)
            {
                leverOff.Play();
                playOnceOn = false;
                OnSwitchDisabled();
            }
        }
    }

    void FixedUpdate()
    {
        if (activated)
        {
            // On, the handle eases to x = 0.7 and -30 degrees; off, it eases to x = -0.7 and +30
            // degrees, each closing a fraction of the gap per step.
            handle.localPosition = Vector3.Lerp(handle.localPosition, new Vector3(0.7f, handle.localPosition.y, handle.localPosition.z), Time.deltaTime * 2);
            handle.localRotation = Quaternion.Slerp(handle.localRotation, Quaternion.Euler(new Vector3(handle.localEulerAngles.x, handle.localEulerAngles.y, -30)), Time.deltaTime * 2);
        }
        else
        {
            handle.localPosition = Vector3.Lerp(handle.localPosition, new Vector3(-0.7f, handle.localPosition.y, handle.localPosition.z), Time.deltaTime * 2);
            handle.localRotation = Quaternion.Slerp(handle.localRotation, Quaternion.Euler(new Vector3(handle.localEulerAngles.x, handle.localEulerAngles.y, 30)), Time.deltaTime * 2);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // This compares the collider's own tag, while most other scripts here check the tag of the
        // collider's GameObject.
        if (col.tag == "Player")
        {
            insideTrigger = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            insideTrigger = false;
        }
    }
}
