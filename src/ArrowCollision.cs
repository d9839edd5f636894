/*
 * Arms a trigger that kills. While active, a Player or Balloon hit clears the other death-cause
 * flags, marks PlayerBehaviour dead and makes a player die. A StickArrow hit plays the parent's
 * sound, freezes its body and disarms it.
 */
using UnityEngine;

public class ArrowCollision : MonoBehaviour {

    private bool active = true;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" || col.tag == "Balloon")
        {
            if (active)
            {
                PlayerBehaviour.chaoticDeath = false;
                PlayerBehaviour.drownDeath = false;
                PlayerBehaviour.dead = true;
                if (col.tag == "Player")
                {
                    col.gameObject.GetComponent<PlayerBehaviour>().Die();
                }
                
            }
        }
        if (col.tag == "StickArrow")
        {
            GetComponentInParent<AudioSource>().Play();
            transform.parent.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            // BalloonHead hits are not gated by this flag.
            active = false;
        }
        if (col.tag == "BalloonHead")
        {
            col.gameObject.GetComponentInParent<AirBalloonControls>().Die();
        }
    }
}
