/*
 * While activated, acts on whatever enters its trigger. A stalagmite is turned into a kinematic
 * trigger and the sound plays, then FixedUpdate slows it and turns it over. Any other eligible
 * body with a Rigidbody2D and a child particle system has its gravity negated and emits 100
 * particles. The portal then stays locked until one second after a non-player object leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RucniPortal : MonoBehaviour
{
    Rigidbody2D objectRB;
    public bool activated;
    BossFightStalagmite stlgm;
    bool changeStlgm, invertStlgm;
    bool canChangeGravity = true;

    void OnTriggerEnter2D(Collider2D col)
    {
         if(activated) {
            if(col.gameObject.tag == "Stalagmite") {
                // As a kinematic trigger the stalagmite no longer responds to physics, so only
                // FixedUpdate drives its speed and rotation.
                col.GetComponent<Collider2D>().isTrigger = true;
                col.GetComponent<Rigidbody2D>().isKinematic = true;
                stlgm = col.GetComponent<BossFightStalagmite>();
                GetComponent<AudioSource>().Play();
                changeStlgm = true;
            }
            else if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag != "Player" && col.gameObject.tag != "BossArm" && canChangeGravity && col.gameObject.tag != "ground" && col.gameObject.GetComponent<Rigidbody2D>() != null && col.gameObject.GetComponentInChildren<ParticleSystem>() != null)
                {
                    // Reached only for bodies outside the IgnoreCollision layer and the Player,
                    // BossArm and ground tags; canChangeGravity allows one flip per lock.
                    objectRB = col.gameObject.GetComponent<Rigidbody2D>();
                    objectRB.gravityScale *= -1;
                    GetComponent<AudioSource>().Play();
                    col.gameObject.GetComponentInChildren<ParticleSystem>().Emit(100);
                    canChangeGravity = false;
                }
         }
    }
    
    void OnTriggerExit2D(Collider2D col)
    {
        // Every qualifying exit starts its own one-second timer; the activeSelf check avoids
        // starting a coroutine on an inactive object.
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag != "Player" && col.gameObject.tag != "BossArm" && gameObject.activeSelf)
        {   
            StartCoroutine(ResetPortal());
        }
    }

    IEnumerator ResetPortal()
    {
        yield return new WaitForSeconds(1f);
            canChangeGravity = true;
    }

    void FixedUpdate()
    {
        if(changeStlgm) {
                // With factor Time.deltaTime*10 at a 0.02 s step, speed loses 20% of its remaining
                // value each step, e.g. 5, 4, 3.2.
                stlgm.speed = Mathf.Lerp(stlgm.speed, 0, Time.deltaTime*10);
                // Positive gravity turns the stalagmite towards z 180, and zero or negative
                // gravity towards 0.
                if(stlgm.gravity > 0) {
                    stlgm.transform.rotation = Quaternion.Lerp(stlgm.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 180)), Time.deltaTime*10);
                }
                else {
                    stlgm.transform.rotation = Quaternion.Lerp(stlgm.transform.rotation, Quaternion.Euler(new Vector3(0, 0, 0)), Time.deltaTime*10);
                }
                if(stlgm.gameObject.transform.rotation.z == -1) {
                    changeStlgm = false;
                    invertStlgm = true;
            }
        }
    }
}
