/*
 * Lifts this platform by speed units per second while its SwitchActivator is on, until it is
 * howHigh above its start. While the switch is off, it lowers the platform back to the start.
 * reachedTop and reachedBottom stop the motion at each end, and each is cleared when the platform
 * moves the other way. While reset is set, which ResetPlatformUp drives, Update forces the switch
 * off, so the platform sinks back.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/UpPlatform")]
public class UpPlatform : MonoBehaviour
{

    public SwitchActivator swa;
    public float speed, howHigh;
    private Vector3 originalPos;
    public bool reachedTop;
    private bool reachedBottom;
    private Vector3 targetUpPos;
    private Vector3 targetDownPos;
    private Rigidbody2D rb;
    private Vector3 targetPos;
    public bool reset;
    // Use this for initialization
    void Start()
    {
        originalPos = this.transform.position;
        targetUpPos = originalPos + new Vector3(0f, howHigh, 0f);
        targetDownPos = originalPos - new Vector3(0f, howHigh, 0f);
        rb = GetComponent<Rigidbody2D>();
        targetPos = this.gameObject.transform.position;
    }
    void FixedUpdate()
    {
        // Only one branch runs per step. If the end in that direction is already reached,
        // targetPos keeps its last value and MovePosition holds the platform in place.
        if (swa.activated && !reachedTop)
        {
            targetPos = this.gameObject.transform.position + new Vector3(0f, 1f, 0f) * Time.deltaTime * speed;
            reachedBottom = false;
        }
        else if (!swa.activated && !reachedBottom)
        {
            targetPos = this.gameObject.transform.position - new Vector3(0f, 1f, 0f) * Time.deltaTime * speed;
            reachedTop = false;
        }


        if (swa.activated)
        {
            // The end checks run after the target is set, so the platform can stop up to one step
            // past the bound. For example, speed 2 at 0.02 s steps moves 0.04 per step.
            if (this.transform.position.y >= originalPos.y + howHigh)
            {
                reachedTop = true;
            }
        }

        if (!swa.activated)
        {
            if (this.transform.position.y <= originalPos.y)
            {
                reachedBottom = true;
            }
        }
        rb.MovePosition(targetPos);
    }


    // Update is called once per frame
    void Update()
    {
        if (reset)
        {
            // Rewritten every frame while reset holds, so switching the activator back on has no
            // lasting effect until the player leaves the ResetPlatformUp trigger.
            swa.activated = false;
        }

    }

    void OnCollisionEnter2D(Collision2D col)
    {
    }

    void OnCollisionExit2D(Collision2D col)
    {
    }
}
