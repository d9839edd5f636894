/*
 * Once the player enters this object's trigger, eases the ramp toward pos every frame; goUp is
 * never cleared.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/RampUp")]
public class RampUp : MonoBehaviour
{
    public GameObject ramp;
    public Vector3 pos;
    Vector3 smoothDampVelocity = Vector3.zero;
    public float speed;

    bool goUp;

    void Start()
    {
    }

    void Update()
    {
        if (goUp) {
            // The smooth time of Time.deltaTime*speed changes with frame rate, e.g. speed 30 at 60
            // fps gives 0.5 s.
            ramp.transform.position = Vector3.SmoothDamp(ramp.transform.position, pos, ref smoothDampVelocity, Time.deltaTime * speed);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player") {
            goUp = true;
        }
    }
}
