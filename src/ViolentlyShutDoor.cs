/*
 * Slams a door once the Player enters this trigger. The door eases toward a position yOffset away
 * from where it started and the sound plays. The trigger object destroys itself 1.5 s later, which
 * also ends the door's motion because that motion runs in this object's FixedUpdate.
 */
using UnityEngine;
using System.Collections;

public class ViolentlyShutDoor : MonoBehaviour
{
    public GameObject door;
    public float yOffset;
    bool shouldShut;
    Vector3 shutPos;
    AudioSource audio;
    bool shutOnce;

    Vector3 smoothDampVel = Vector3.zero;

    void Start()
    {
        // The target is fixed at Start from the door's starting position, so moving the door
        // before the trigger does not change where it ends up.
        shutPos = door.transform.position + new Vector3(0, yOffset, 0);
        audio = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        if (shouldShut)
        {
            // The smooth time is deltaTime * 2, about 0.04 s at a 0.02 s step, so the door reaches
            // its target within a few steps.
            door.transform.position = Vector3.SmoothDamp(door.transform.position, shutPos, ref smoothDampVel, Time.deltaTime * 2);
        }
    }

    IEnumerator DestroySelf()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }

    void OnTriggerEnter2D (Collider2D col)
    {
        // shutOnce ignores any later Player entries during the 1.5 s before the object is removed.
        if (col.tag == "Player" && shutOnce == false)
        {
            shouldShut = true;
            shutOnce = true;
            StartCoroutine(DestroySelf());
            audio.Play();
        }
    }
}
