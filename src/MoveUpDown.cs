/*
 * Bobs the object up and down once move has been set. Two coroutines call each other endlessly,
 * each waiting delayUpDown and then choosing a direction, while FixedUpdate eases the object
 * toward a point offset above or below it. idle selects a slower pace, and stop holds the object
 * still without ending the loop.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Other/MoveUpDown")]

public class MoveUpDown : MonoBehaviour
{
    public bool move;
    public bool idle;
    public float speed;
    public float offset;
    public float delayUpDown;
    public bool stop = false;

    bool moveUp = false;
    bool moveDown = false;

    Vector3 upPos;
    Vector3 downPos;

    Vector3 velocity = Vector3.zero;

    /// <summary>
    /// The loop is started only once; clearing move later does not stop it.
    /// </summary>
    bool calledMoveOnce = false;

    IEnumerator MoveUp()
    {
        yield return new WaitForSeconds(delayUpDown);
        if (!stop)
        {
            upPos = new Vector3(transform.position.x, transform.position.y + offset, transform.position.z);
            downPos = new Vector3(transform.position.x, transform.position.y - offset, transform.position.z);
            moveUp = true;
            moveDown = false;
        }
        else
        {
            moveUp = false;
            moveDown = false;
        }

        StartCoroutine(MoveDown());
    }
    IEnumerator MoveDown()
    {
        yield return new WaitForSeconds(delayUpDown);
        if (!stop)
        {
            upPos = new Vector3(transform.position.x, transform.position.y + offset, transform.position.z);
            downPos = new Vector3(transform.position.x, transform.position.y - offset, transform.position.z);
            moveUp = false;
            moveDown = true;
        }
        else
        {
            moveUp = false;
            moveDown = false;
        }

        StartCoroutine(MoveUp());
    }

    void Update()
    {
        // The targets are rebuilt from the current position every frame, so the target stays
        // offset ahead and the object keeps moving in the chosen direction until the next flip.
        upPos = new Vector3(transform.position.x, transform.position.y + offset, transform.position.z);
        downPos = new Vector3(transform.position.x, transform.position.y - offset, transform.position.z);

        if (move && !calledMoveOnce)
        {
            StartCoroutine(MoveUp());
            calledMoveOnce = true;
        }

        // idle overrides the inspector values every frame: slow easing and a flip each second,
        // otherwise faster easing and a flip every 0.3 seconds.
        if (idle)
        {
            speed = 100f;
            delayUpDown = 1f;
        }
        else
        {
            speed = 50f;
            delayUpDown = 0.3f;
        }
    }

    void FixedUpdate()
    {
        if (moveUp)
        {
            // Inside FixedUpdate, deltaTime is the fixed step; with 0.02 s the smoothing time is 2
            // s when idle and 1 s otherwise.
            transform.position = Vector3.SmoothDamp(transform.position, upPos, ref velocity, Time.deltaTime * speed);
        }
        else if (moveDown)
        {
            transform.position = Vector3.SmoothDamp(transform.position, downPos, ref velocity, Time.deltaTime * speed);
        }
    }
}
