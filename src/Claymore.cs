/*
 * Makes the child ClaymoreBlast explode when a Player, FallingRock or Box tagged collider enters
 * the trigger.
 */
using UnityEngine;

public class Claymore : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "FallingRock" || col.gameObject.tag == "Box")
        {
            GetComponentInChildren<ClaymoreBlast>().Explode();
            
        }
    }
}
