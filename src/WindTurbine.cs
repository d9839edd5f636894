/*
 * Blows a player, box or balloon that is inside the turbine's trigger. OnEnable finds the
 * propeller, the leaf and wind particle children and the hazard child, and it stores the
 * propeller's starting spin and the turbine's angle. Update switches spin, hazard and particles on
 * or off from the lever's state, or from the enabled field when no lever is set. FixedUpdate adds
 * an impulse each physics step to the single object recorded by the trigger callbacks. The static
 * insideTurbine flag and the player's own flag are set while a player is tracked.
 */
using UnityEngine;
using System.Collections;

public class WindTurbine: MonoBehaviour {
    private GameObject objectToPush;
    private PlayerBehaviour plyBh;
    private PickableObject po;
    public bool Horizontal = true;
    public bool Vertical;
    /// <summary>
    /// Hides Behaviour.enabled, so setting it never disables the component; Update and FixedUpdate
    /// keep running and read this field instead.
    /// </summary>
    public bool enabled = true;
    public float forceMultiplierPly = 1;
    public float forceMulitplierBox = 1;
    public float forceMultiplierBalloon = 50;
    public GameObject lever;
    float propellerStartSpeed = 0;
    private GameObject leavesParticles;
    private GameObject windParticles;
    private GameObject propeller;
    private GameObject deathTouch;
    private Rotate3D propellerRotator;
    private SwitchActivator leverActivator;
    private int rotation;
    bool deactivateLeaves;
    public static bool insideTurbine;
    bool soundOnce;
	// Use this for initialization
    void Start() {
        // Runs after the first OnEnable, which therefore still sees the inspector value. From here
        // the turbine stays off until the lever, or other code when no lever is set, sets the
        // field true.
        enabled = false;

    }
    void OnEnable() {
        // Only direct children are searched, and only once. If several children match a tag the
        // last one wins, and deathTouch becomes the last child holding a DeathTouch anywhere in
        // its subtree.
        if (propeller == null) {
            foreach (Transform child in transform) {
                if (child.gameObject.tag == "TurbinePropeller") {
                    propeller = child.gameObject;
                }

                if (child.gameObject.tag == "TurbineLeaves") {
                    leavesParticles = child.gameObject;
                }
                if (child.gameObject.tag == "TurbineWind") {
                    windParticles = child.gameObject;
                }
                if (child.GetComponentInChildren<DeathTouch>() != null) {
                    deathTouch = child.gameObject;
                }
            }
        }



        // A turbine that is off starts with no hazard and no visible wind.
        if (!enabled) {
            deathTouch.SetActive(false);
            ToggleParticles(false);
        }



        // The inspector speed is saved on the first enable, before it may be set to zero, so Update
        // can restore it when the turbine turns back on.
        if (propellerRotator == null) {
            propellerRotator = propeller.GetComponent<Rotate3D>();
            propellerStartSpeed = propellerRotator.speed;
        }

        if (lever != null) {
            leverActivator = lever.GetComponent<SwitchActivator>();
        }

        if (!enabled) {
            propellerRotator.speed = 0;
        } else {

        }

        // Rounded to the nearest whole angle, so 89.99 counts as 90 and 359.99 as 0.
        rotation = (int)(transform.eulerAngles.z + 0.5f) % 360;

    }
    void Update() {
        // Without a lever the field alone decides. With a lever, the lever's activated state
        // overwrites the field every frame below.
        if (lever == null || leverActivator == null) {
            if (enabled) {
                propellerRotator.speed = propellerStartSpeed;
                deathTouch.SetActive(true);
                ToggleParticles(true);
                if (!soundOnce) {
                    soundOnce = true;
                }
            } else {
                deathTouch.SetActive(false);
                propellerRotator.speed = 0;
                if (soundOnce) {
                    soundOnce = false;
                }
                // Switching off makes new leaf particles transparent and hides the wind at once,
                // while the leaves object is hidden 2.5 seconds later. The flag stops the
                // coroutine from being started again on every frame that follows.
                if (leavesParticles.active) {
                    leavesParticles.GetComponent<ParticleSystem>().startColor = new Color32(0, 0, 0, 0);



                    windParticles.SetActive(false);
                    if (!deactivateLeaves) {
                        StartCoroutine(DeactivateLeaves());
                        deactivateLeaves = true;
                    }

                }
            }

            return;
        }

        if (leverActivator.activated) {
            enabled = true;
        } else {
            enabled = false;
        }

        if (enabled) {
            propellerRotator.speed = propellerStartSpeed;
            deathTouch.SetActive(true);
            ToggleParticles(true);
            if (!soundOnce) {
                soundOnce = true;
            }

        } else {
            deathTouch.SetActive(false);
            propellerRotator.speed = 0;
            if (soundOnce) {
                soundOnce = false;
            }
            if (leavesParticles.active) {
                leavesParticles.GetComponent<ParticleSystem>().startColor = new Color32(0, 0, 0, 0);



                windParticles.SetActive(false);
                if (!deactivateLeaves) {
                    StartCoroutine(DeactivateLeaves());
                    deactivateLeaves = true;
                }

            }
        }

    }
    void FixedUpdate() {
        // Reads the shadowing field, so a turbine that is off stops pushing while its trigger
        // keeps tracking the object.
        if (!enabled)
            return;
        if (objectToPush != null) {

            // This component's transform is the turbine's own, so objW and objH are its local
            // scale, not the collider's size.
            float objW = GetComponent<BoxCollider2D>().transform.localScale.x;
            float objH = GetComponent<BoxCollider2D>().transform.localScale.y;
            float plyX = objectToPush.transform.position.x;
            float objX = transform.position.x;
            float plyY = objectToPush.transform.position.y;
            // objY sits half the scaled height below the turbine's centre.
            float objY = transform.position.y - objH * 0.5f;
            float x = 0;
            float y = 0;
            if (plyBh != null) {
                if (Horizontal) {
                   
                    y = 0;
                    if(rotation == 0) {
                        // The push grows as the player's horizontal offset nears 0.8 of the width.
                        // With objW 5, offset 3 and a fixed step of 0.02 (deltaTime inside
                        // FixedUpdate), 1/|4−3| × 2.5 × 0.02 × 1 gives 0.05. An offset of exactly
                        // 4 divides by zero, and the infinity clamps to 0.3. The value is never
                        // negative, so rotation alone sets the sign: 0 pushes right and 180 pushes
                        // left.
                        x = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 2.5f * Time.deltaTime * forceMultiplierPly, -0.3f, 0.3f);
                    } else if(rotation == 180) {
                        x = -Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 2.5f * Time.deltaTime * forceMultiplierPly, -0.3f, 0.3f);
                    } 
                    
                } else {
                    x = 0;
                    if (rotation == 90) {
                        // The same shape along y with factor 1.5, using the vertical offset from
                        // objY; 90 pushes up and 270 pushes down.
                        y = Mathf.Clamp((1 / Mathf.Abs(objH * 0.8f - Mathf.Abs(plyY - objY))) * 1.5f * Time.deltaTime * forceMultiplierPly, -0.3f, 0.3f);
                    } else if (rotation == 270) {
                        y = -Mathf.Clamp((1 / Mathf.Abs(objH * 0.8f - Mathf.Abs(plyY - objY))) * 1.5f * Time.deltaTime * forceMultiplierPly, -0.3f, 0.3f);
                    } 
                }

            } else if (po != null) {
                if (Horizontal) {
                    // Boxes also get a lift that is further divided by |3 − vertical offset|, so
                    // it peaks at the 0.3 clamp when the box is three units above objY. This lift
                    // takes no multiplier.
                    y = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX)) / Mathf.Abs(3 - (plyY - objY))) * 4.85f * Time.deltaTime, -0.3f, 0.3f);
                    if (rotation == 0) {
                        x = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMulitplierBox, -0.3f, 0.3f);
                    } else if (rotation == 180) {
                        x = -Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMulitplierBox, -0.3f, 0.3f);
                    }
                } else {
                    // In a vertical turbine the same lift formula feeds x instead, so it always
                    // pushes toward positive x.
                    x = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX)) / Mathf.Abs(3 - (plyY - objY))) * 4.85f * Time.deltaTime, -0.3f, 0.3f);

                    if (rotation == 90) {
                        y = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMulitplierBox, -0.3f, 0.3f);
                    } else if (rotation == 270) {
                        y = -Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMulitplierBox, -0.3f, 0.3f);
                    }
                    
                }

            } else {
                // Reached when neither a PlayerBehaviour nor a PickableObject was found, which is
                // the balloon case. It uses the box formulas with forceMultiplierBalloon.
                print("usao balon");
                if (Horizontal) {
                    y = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX)) / Mathf.Abs(3 - (plyY - objY))) * 4.85f * Time.deltaTime, -0.3f, 0.3f);
                    if (rotation == 0) {
                        x = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMultiplierBalloon, -0.3f, 0.3f);
                    } else if (rotation == 180) {
                        x = -Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMultiplierBalloon, -0.3f, 0.3f);
                    }
                } else {
                    x = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX)) / Mathf.Abs(3 - (plyY - objY))) * 4.85f * Time.deltaTime, -0.3f, 0.3f);

                    if (rotation == 90) {
                        y = Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMultiplierBalloon, -0.3f, 0.3f);
                    } else if (rotation == 270) {
                        y = -Mathf.Clamp((1 / Mathf.Abs(objW * 0.8f - Mathf.Abs(plyX - objX))) * 0.5f * Time.deltaTime * forceMultiplierBalloon, -0.3f, 0.3f);
                    }

                }
            }

            // An impulse is added every physics step, so the values above are per step; the
            // tracked object must have a Rigidbody2D.
            objectToPush.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y), ForceMode2D.Impulse);
           
        }
    }
    void OnTriggerEnter2D(Collider2D col) {
        // Only one object is tracked, so a second object entering replaces the first.
        if (col.tag == "Player" || col.tag == "Box" || col.tag == "Balloon") {
            if (col.tag == "Balloon") {
                if (col.gameObject.GetComponent<Rigidbody2D>() != null) {
                    objectToPush = col.gameObject;
                } else {
                    // A balloon collider without its own body pushes its parent instead, whose
                    // Rigidbody2D FixedUpdate then uses.
                    objectToPush = col.gameObject.transform.parent.gameObject;
                }
            } else {
                objectToPush = col.gameObject;
            }

            if (col.tag == "Player") {
                plyBh = objectToPush.GetComponent<PlayerBehaviour>();
                plyBh.insideTurbine = true;
                insideTurbine = true;
            }
            if (col.tag == "Box") {
                po = objectToPush.GetComponent<PickableObject>();
            }
        }


    }
    void OnTriggerExit2D(Collider2D col) {
        // Any of the three tags leaving clears all tracking, even if the object that left was not
        // the tracked one.
        if (col.tag == "Player" || col.tag == "Box" || col.tag == "Balloon") {
            if (plyBh != null) {
                plyBh.insideTurbine = false;
            }
            objectToPush = null;
            plyBh = null;
            po = null;
            insideTurbine = false;
        }
    }

    void ToggleParticles(bool values) {
        if (values) {
            // Restores the opaque start colour that switching off made transparent.
            leavesParticles.GetComponent<ParticleSystem>().startColor = new Color32(0, 0, 0, 255);
        }
        
        windParticles.SetActive(values);
        leavesParticles.SetActive(values);
    }
    IEnumerator DeactivateLeaves() {
        yield return new WaitForSeconds(2.5f);
        leavesParticles.SetActive(false);
    }
}
