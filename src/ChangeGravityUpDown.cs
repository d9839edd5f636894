/*
 * Flips the player's gravity as they pass vertically through a portal, and destroys loose boxes
 * that touch it. On player entry it snaps the player upside down or upright, shifts them by a
 * quarter of their sprite height, and pulls them towards the portal's x for 0.3 s. Their velocity
 * is reflected on the first physics step after Update sees the request. gravityScale is negated at
 * once when instantChange is set by the Up/Down child colliders, otherwise 0.4 s later in
 * ChangeGravity, which also re-arms the portal and updates PlayerBehaviour.invertedGravity. A held
 * box is told how to flip through its PickableObject fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChangeGravityUpDown : MonoBehaviour
{
    Transform ply;
    Rigidbody2D plyRB;
    Animator anim;
    SpriteRenderer sr;
    PlayerBehaviour pbh;
    Vector2 velocity;
    BoxCollider2D portalCol;
    /// <summary>
    /// Static flag raised on player entry and lowered by the ChangeGravity coroutine 0.4 s later.
    /// </summary>
    public static bool dontRotatePly;
    Quaternion rotation;
    bool canChangeGravity = true;
    public static bool justChangedPlyGravity;
    /// <summary>
    /// Written by UpPortalCollider or DownPortalCollider from the player's current gravity.
    /// </summary>
    public bool instantChange;
    AudioSource audio;
    /// <summary>
    /// Set on entry; Update copies it into uradiFiziku, and the next FixedUpdate consumes both, so
    /// the request survives until a physics step runs.
    /// </summary>
    bool doPhysicsStuff;
    Vector3 centerOfPortal;
    bool enteredPortal;
    bool uradiFiziku;
    float times;
    PickableObject po;
    ParticleSystem ps;

    void Start()
    {
    audio = GetComponent<AudioSource>();
    // Taken once from the sprite bounds; later only its x and z are used.
    centerOfPortal = GetComponent<SpriteRenderer>().bounds.center;
    }

    void FixedUpdate()
    {
        if(enteredPortal) {
            // Only x is pulled towards the centre, since y is replaced by the player's own.
            // MoveTowards caps each step at Time.deltaTime units, e.g. 0.02 at a 0.02 s timestep.
            centerOfPortal = new Vector3(centerOfPortal.x, ply.position.y, centerOfPortal.z);
            ply.position = Vector3.MoveTowards(ply.position, centerOfPortal, Time.deltaTime);
        }

        if(uradiFiziku) {
            times++;
                doPhysicsStuff = false;
                // Slow vertical speeds are raised to 2.2 in their own direction: y = 1.5 becomes
                // 2.2 and y = -0.5 becomes -2.2, while y = 3 or exactly 0 is kept.
                if(plyRB.velocity.y < 2f && plyRB.velocity.y > 0f) {
                    velocity = new Vector2(plyRB.velocity.x, 2.2f);
                }
                else if(plyRB.velocity.y > -2f && plyRB.velocity.y < 0f) {
                    velocity = new Vector2(plyRB.velocity.x, -2.2f);
                }
                else {
                    velocity = plyRB.velocity;
                }

                velocity = Vector3.Reflect(velocity, transform.forward);
                // Expresses the velocity in the portal's local frame, so for a portal rotated 180
                // degrees both components change sign.
                velocity = transform.InverseTransformDirection(velocity);
                plyRB.velocity = velocity;
                // New entries stay blocked until the ChangeGravity coroutine re-arms the portal.
                canChangeGravity = false;
                justChangedPlyGravity = true;
                uradiFiziku = false;
        }
    }

    void Update()
    {        
        if(doPhysicsStuff) {
            uradiFiziku = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player" && canChangeGravity)
        {   
            // Each entry restarts the 0.3 s recentring window that EnteredPortalCor closes.
            times = 0;
            enteredPortal = true;
            StartCoroutine(EnteredPortalCor());
            // Components are cached only for the first player to enter.
            if (ply == null) {
                ply = col.gameObject.transform;
                plyRB = col.gameObject.GetComponent<Rigidbody2D>();
                anim = col.gameObject.GetComponent<Animator>();
                pbh = col.gameObject.GetComponent<PlayerBehaviour>();
                portalCol = gameObject.GetComponent<BoxCollider2D>();
                sr = col.gameObject.GetComponent<SpriteRenderer>();
            }
            if (PlayerBehaviour.pickedObject != null) {
                    // currentlyChangingGravity is cleared straight away in instant mode, otherwise
                    // when the delayed flip runs.
                    PlayerBehaviour.pickedObject.GetComponent<PickableObject>().previousGravity = PlayerBehaviour.pickedObject.GetComponent<PickableObject>().previousGravity * -1;
                    PickableObject.currentlyChangingGravity = true;
            }
            
            if(!PlayerBehaviour.pickedUpObject)
                anim.Play("Elin_ToJump001", -1, 0f);
            
                dontRotatePly = true;
                rotation = ply.rotation;
                PortalParticlesOnPlayer.particleColor = GetComponentInChildren<ParticleSystem>().startColor;
                PortalParticlesOnPlayer.emitParticles = true;
                
                // The pose depends on gravity before the flip and on pbh.sideFacing. At gravity 1
                // the player is turned to z 180, with y 180 when facing 1, and moved down a
                // quarter of the sprite height; otherwise they are turned upright and moved up. A
                // sideFacing other than 1 or -1 changes neither the pose nor the position.
                if(plyRB.gravityScale == 1) {
                    if(pbh.sideFacing == 1) {
                       ply.rotation = Quaternion.Euler(0, 180, 180);
                       ply.position -= new Vector3(0,(sr.bounds.size.y/4),0);
                    }
                    else if(pbh.sideFacing == -1) {
                       ply.rotation = Quaternion.Euler(0, 0, 180);
                       ply.position -= new Vector3(0,(sr.bounds.size.y/4),0);
                    }
                }
                else {
                    if(pbh.sideFacing == 1) {   
                       ply.rotation = Quaternion.Euler(0,0,0);
                       ply.position += new Vector3(0,(sr.bounds.size.y/4),0);
                    }
                    else if(pbh.sideFacing == -1) {
                       ply.rotation = Quaternion.Euler(0, 180, 0);
                       ply.position += new Vector3(0,(sr.bounds.size.y/4),0);
                    }
                }

                doPhysicsStuff = true;
                audio.Play();    
                
                // In instant mode the player flips now and the held box is told to flip instantly.
                if(instantChange) {
                    plyRB.gravityScale = plyRB.gravityScale * -1;

                    if (PlayerBehaviour.pickedObject != null) {
                        PlayerBehaviour.pickedObject.GetComponent<PickableObject>().instantChange = true;
                        PickableObject.currentlyChangingGravity = false;
                    }
                }
                else {
                    if(PlayerBehaviour.pickedObject != null) {
                        // Delayed mode gives the box the sign the player will end with: 1 when the
                        // player is now at -1, otherwise -1.
                        if(plyRB.gravityScale == -1) {
                            PlayerBehaviour.pickedObject.GetComponent<PickableObject>().instantChange = false;
                            PlayerBehaviour.pickedObject.GetComponent<PickableObject>().changeBoxGravity = 1;
                        }
                        else {
                            PlayerBehaviour.pickedObject.GetComponent<PickableObject>().instantChange = false;
                            PlayerBehaviour.pickedObject.GetComponent<PickableObject>().changeBoxGravity = -1;
                        }
                    }
                }
                
                foreach (Transform child in col.transform)
                {
                    if(child.gameObject.name == "PortalParticleEmiter") {
                        child.gameObject.GetComponent<ParticleSystem>().Emit(100);
                    }
                }

                StartCoroutine(ChangeGravity());
        }
        // Any box tagged Box that is not held and not a trigger dies on contact, and the box's
        // particle colour turns black for 0.4 s unless it is already black.
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && (col.gameObject.tag == "Box")) {
            po = col.gameObject.GetComponent<PickableObject>();
            if(!po.pickedUp && !col.isTrigger) {
                po.Die();
                ps = col.gameObject.GetComponentInChildren<ParticleSystem>();
                if(ps.startColor != Color.black) {
                    ps.startColor = Color.black;
                    StartCoroutine(ReturnToNormal());
                }
            }
        }
    }

    IEnumerator ReturnToNormal()
    {
        yield return new WaitForSeconds(0.4f);
            ps.startColor = Color.white;
    }

    IEnumerator ChangeGravity()
    {
        // Runs 0.4 s after entry, matching the time justChangedPlyGravity and dontRotatePly stay
        // raised.
        yield return new WaitForSeconds(0.4f);
                
                dontRotatePly = false;
                canChangeGravity = true;

                if(!instantChange) {
                    plyRB.gravityScale = plyRB.gravityScale * -1;
                    PickableObject.currentlyChangingGravity = false;
                }
                
                justChangedPlyGravity = false;
                ChangeGravityInPlyBehaviour();
    }

    void ChangeGravityInPlyBehaviour()
    {
        if(plyRB.gravityScale == -1) {
                PlayerBehaviour.invertedGravity = true;
            }
            else PlayerBehaviour.invertedGravity = false;
    }

    IEnumerator EnteredPortalCor()
    {
        yield return new WaitForSeconds(0.3f);
        // Ends the horizontal pull started on entry.
        enteredPortal = false;
    }
}
