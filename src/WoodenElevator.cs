/*
 * Moves an elevator between its starting position and that position plus offset, following a
 * SwitchActivator. It rises at upSpeed while the lever is on and, unless stopOnSwitch is set,
 * returns at downSpeed when it is off. Child ConstantlyRotate components run only while the
 * elevator is above the bottom, and their left flag follows the lever state. The audio fades in
 * while the elevator travels and fades out within 0.2 of either end. The Player is parented to the
 * elevator while inside its trigger.
 */
using UnityEngine;

public class WoodenElevator : MonoBehaviour
{
    ConstantlyRotate[] cr;
    float startY;
    public SwitchActivator swa;

    [Header("Podesavanja")]
    public bool stopOnSwitch;
    public Vector3 offset;
    public float upSpeed;
    public float downSpeed;

    PushGroundButton pgb;
    Vector3 original;

    AudioSource audio;

    bool enableOnce;
    bool rotateOnce;

    Vector3 smoothDampVel = Vector3.zero;

    void Start()
    {
        cr = GetComponentsInChildren<ConstantlyRotate>();
        // An inspector-assigned switch takes priority; otherwise the first one found in the
        // children is used.
        if (swa == null) { swa = GetComponentInChildren<SwitchActivator>(); }
        pgb = GetComponentInChildren<PushGroundButton>();

        // The 0.05 margin lets "at the bottom" hold even when SmoothDamp leaves the elevator
        // slightly above its exact start.
        startY = transform.position.y + 0.05f;

        original = transform.position;

        audio = GetComponent<AudioSource>();

        // This one named elevator, when its saved flag is 1, starts already raised with its lever
        // on.
        if (gameObject.name == "WoodenElevatorTrickSwitch" && PlayerPrefs.GetFloat("PomeriMovingWall") == 1f)
        {
            transform.position = original + offset;
            swa.activated = true;
        }
    }

    void Update()
    {
        // enableOnce turns the rotators off on arrival at the bottom and back on after leaving,
        // each only once per crossing.
        if (transform.position.y <= startY)
        {
            if (enableOnce == false)
            {
                ToggleCRLS(false);
                enableOnce = true;
            }
        }
        else
        {
            if (enableOnce)
            {
                ToggleCRLS(true);
                enableOnce = false;
            }
        }
        
        //audio autofader
        if (transform.position.y <= startY + 0.2f || transform.position.y >= original.y + offset.y - 0.2f)
        {
            if (audio.isPlaying)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(1, "out", audio));
            }
        }
        else
        {
            if (audio.isPlaying == false)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(1, "in", audio));
            }
        }
    }

    void FixedUpdate()
    {
        if (swa.activated)
        {
            if (rotateOnce == false)
            {
                ToggleRotationCRLS(true);
                rotateOnce = true;
            }

            // The smooth time scales with upSpeed, so a larger value gives a slower, longer
            // approach.
            transform.position = Vector3.SmoothDamp(transform.position, original + offset, ref smoothDampVel, Time.deltaTime * upSpeed);
        }
        else
        {
            // rotateOnce sets the rotators' left flag once per lever change rather than on every
            // step.
            if (rotateOnce == true)
            {
                ToggleRotationCRLS(false);
                rotateOnce = false;
            }
            if (stopOnSwitch == false)
            {
                transform.position = Vector3.SmoothDamp(transform.position, original, ref smoothDampVel, Time.deltaTime * downSpeed);
            }
            else
            {
                transform.position = transform.position;
            }
        }
    }

    void ToggleCRLS(bool value)
    {
        for (int i = 0; i < cr.Length; i++)
        {
            cr[i].enabled = value;
        }
    }

    void ToggleRotationCRLS (bool value)
    {
        for (int i = 0; i < cr.Length; i++)
        {
            // The left flag is true while the lever is on and false after it turns off.
            cr[i].left = value;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Parenting the Player to the elevator carries it along; exiting the trigger detaches
            // it from any parent.
            col.gameObject.transform.parent = gameObject.transform;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.transform.parent = null;
        }
    }
}
