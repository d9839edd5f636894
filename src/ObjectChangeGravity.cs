/*
 * Destroys this box when it touches a portal while it is not held: PickableObject.Die is called,
 * and the portal's child particle colour turns black for 0.4 s unless it is already black.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/ACT II/Level 1/Inverted Gravity/ObjectChangeGravity")]
public class ObjectChangeGravity : MonoBehaviour
{
    Rigidbody2D rb;
    bool canChangeGravity;
    PickableObject po;
    Vector2 velocity;
    float gravityOnEnter;
    bool shouldStillChange;
    bool doPhysicsStuff;
    ParticleSystem ps;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        canChangeGravity = true;
        po = gameObject.GetComponent<PickableObject>();
    }

    void FixedUpdate()
    {
    }

    void OnTriggerEnter2D(Collider2D col) {
        // Needs the portal tag, a layer other than IgnoreCollision and po.pickedUp false; po comes
        // from Start, so the box must carry a PickableObject.
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && !po.pickedUp && col.gameObject.tag == "portal")
        {   
            po.Die();
            ps = col.gameObject.GetComponentInChildren<ParticleSystem>();
            // The black check stops a second hit within 0.4 s from starting another restore; the
            // restore always sets white.
            if(ps.startColor != Color.black) {
                    ps.startColor = Color.black;
                    StartCoroutine(ReturnToNormal());
            }
        }
    }

    IEnumerator ChangeGravityToBox()
    {
        yield return new WaitForSeconds(0.3f);
        rb.gravityScale = gravityOnEnter * -1;
        canChangeGravity = true;
    }

    IEnumerator ChangeDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        canChangeGravity = true;
    }

    IEnumerator ReturnToNormal()
    {
        yield return new WaitForSeconds(0.4f);
            ps.startColor = Color.white;
    }
}
