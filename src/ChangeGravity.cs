/*
 * Flips the player's gravity as they pass sideways through a portal. A trigger entry, gated by
 * canChangeGravity, caches the player's components, reads the side from
 * LeftOrRightOfPortal.leftRight and sets one of two direction flags. FixedUpdate then pushes the
 * player horizontally by speed each physics step and eases their z rotation towards 180 or 0. On
 * its first pass it negates gravityScale, plays the sound and mirrors the result into
 * PlayerBehaviour.invertedGravity. ResetValues, called by LeftOrRightOfPortal when the player
 * leaves a side trigger, clears the flags and lets the portal fire again.
 */
using UnityEngine;

public class ChangeGravity : MonoBehaviour
{
    public float speed;
    GameObject ply;
    Rigidbody2D plyRB;
    Animator anim;
    BoxCollider2D portalCollider;
    bool goLeftToRight;
    bool goRightToLeft;
    bool rotateUp;
    bool changeGravityOnce;
    /// <summary>
    /// Static, so it is shared by every instance: set on entry and cleared on the first FixedUpdate
    /// flip.
    /// </summary>
    public static bool justChangedPlyGravity;
    Vector3 smoothDampVel = Vector3.zero;
    /// <summary>
    /// Stops a second entry from restarting the pass until ResetValues runs.
    /// </summary>
    bool canChangeGravity = true;
    AudioSource audio;

    void Start()
    {
        portalCollider = GetComponent<BoxCollider2D>();
        audio = GetComponent<AudioSource>();
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player" && canChangeGravity) {
            // Components are looked up only for the first player to enter, and later entries reuse
            // them.
            if (ply == null) {
                ply = col.gameObject;
                plyRB = col.gameObject.GetComponent<Rigidbody2D>();
                anim = col.gameObject.GetComponent<Animator>();
            }
            
                // Cleared so the next FixedUpdate performs the gravity flip exactly once for this
                // entry.
                changeGravityOnce = false;

                if(!PlayerBehaviour.pickedUpObject)
                anim.Play("Elin_ToJump001", -1, 0f);

                // If the shared string holds neither value, both direction flags keep their
                // previous state.
                if (LeftOrRightOfPortal.leftRight == "left")
                {
                    goLeftToRight = true;
                    goRightToLeft = false;
                }
                else if (LeftOrRightOfPortal.leftRight == "right")
                {
                    goLeftToRight = false;
                    goRightToLeft = true;
                }

                if (PlayerBehaviour.pickedObject != null) {
                    // A held object's stored gravity sign is negated so it follows the player's
                    // flip.
                    PlayerBehaviour.pickedObject.GetComponent<PickableObject>().previousGravity = PlayerBehaviour.pickedObject.GetComponent<PickableObject>().previousGravity * -1;
                }
                canChangeGravity = false;
                justChangedPlyGravity = true;
                foreach (Transform child in col.transform)
                {
                    if(child.gameObject.name == "PortalParticleEmiter") {
                        child.gameObject.GetComponent<ParticleSystem>().Emit(100);
                    }
                }

                // Read before the flip: gravity 1 means the player is turned towards 180 degrees,
                // and any other scale turns them towards 0.
                if(plyRB.gravityScale == 1) {
                    rotateUp = true;
                }
                else rotateUp = false;
        }
    }

    //Vracanje vrednosti na default
    public void ResetValues()
    {
        PlayerBehaviour.canPlyMove = true;
        canChangeGravity = true;
        goLeftToRight = false;
        goRightToLeft = false;
    }

    void FixedUpdate()
    {          //levo u desno
         if (goLeftToRight) {
             // The push is a fixed amount per physics step, not scaled by time, and it continues
             // until ResetValues clears the flag.
             ply.transform.position += new Vector3(speed, 0, 0);

             if(rotateUp) {
                // With Time.deltaTime as the factor, at a 0.02 s step each pass covers 2% of the
                // remaining turn, so the rotation eases in.
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.rotation.x, ply.transform.rotation.y, 180)), Time.deltaTime);
             }
             else {
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.rotation.x, ply.transform.rotation.y, 0)), Time.deltaTime);
             }

             if(!changeGravityOnce) {
                 audio.Play();    
                 // Negating turns 1 into -1 and back; ChangeGravityInPlyBehaviour reads the new
                 // value.
                 plyRB.gravityScale = plyRB.gravityScale * -1;
                 PortalParticlesOnPlayer.emitParticles = true;
                 changeGravityOnce = true;
                 justChangedPlyGravity = false;
                 ChangeGravityInPlyBehaviour();
             }

         }
         //desno u levo
         if (goRightToLeft) {
             ply.transform.position -= new Vector3(speed, 0, 0);
             if(rotateUp) {
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.rotation.x, ply.transform.rotation.y, 180)), Time.deltaTime);
             }
             else {
                ply.transform.rotation = Quaternion.Lerp(ply.transform.rotation, Quaternion.Euler(new Vector3(ply.transform.rotation.x, ply.transform.rotation.y, 0)), Time.deltaTime);
             }
             if(!changeGravityOnce) {
                 audio.Play();    
                 plyRB.gravityScale = plyRB.gravityScale * -1;
                 PortalParticlesOnPlayer.emitParticles = true;
                 changeGravityOnce = true;
                 justChangedPlyGravity = false;
                 ChangeGravityInPlyBehaviour();
             }

         }
    }

    void ChangeGravityInPlyBehaviour()
    {
        // Only an exact -1 counts as inverted, and any other scale clears the flag.
        if(plyRB.gravityScale == -1) {
                PlayerBehaviour.invertedGravity = true;
            }
            else PlayerBehaviour.invertedGravity = false;
    }
}
