/*
 * Grows this sprite back to its starting scale while the parent FreeHopePiece reports showText and
 * the referenced cage is not broken. Otherwise it shrinks the sprite toward zero. Update decides
 * visibility, and FixedUpdate applies the scaling.
 */
using UnityEngine;

public class FreeHopeText : MonoBehaviour
{

    FreeHopePiece fhp;
    bool textShowUp = false;
    /// <summary>
    /// A single velocity is shared by both directions, so reversing midway continues from the
    /// current speed.
    /// </summary>
    Vector3 smoothVel = Vector3.zero;
    Vector3 startScale;
    public FreeHopeBreakCage breakCage;
    SpriteRenderer sr;

    void Start()
    {
        fhp = GetComponentInParent<FreeHopePiece>();
        startScale = transform.localScale;
        sr = GetComponent<SpriteRenderer>();
    }
    void Update()
    {
        if(!breakCage.breakCage)
        {
            if (fhp.showText)
            {
                textShowUp = true;
            }
            else
            {
                textShowUp = false;
            }
        }
        else 
        {
            textShowUp = false;
        }
    }
    void FixedUpdate()
    {
        if(textShowUp)
        {
            // The smooth time is ten physics steps, for example 0.2 s at a 0.02 s step.
            transform.localScale = Vector3.SmoothDamp(transform.localScale, startScale, ref smoothVel, Time.deltaTime * 10);
        }
        else
        {
            transform.localScale = Vector3.SmoothDamp(transform.localScale, Vector3.zero, ref smoothVel, Time.deltaTime * 10);
        }
    }
}
