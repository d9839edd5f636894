/*
 * Creates a slow-motion zone. When the player enters, iTween eases the player's velocity to zero
 * over one second through ValueCallback, an optional GAF clip plays, the fall is frozen via
 * SetPlyFall.stop and the canvas advances. After fixedDuration seconds, FixedDelayEnd lifts the
 * freeze, clears the timeSlowed animator flag and returns to the previous canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using GAF.Objects;

public class TimeSlowDown : MonoBehaviour {

	public GAF.Core.GAFMovieClip animation;

    public float fixedDuration;

    Vector2 plyVelocity;
    GameObject ply;
    Vector2 actualVelocity;

    Rigidbody2D plyRB;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            ply = col.gameObject;
            plyRB = ply.GetComponent<Rigidbody2D>();
            
            plyVelocity = plyRB.GetComponent<Rigidbody2D>().velocity;
            actualVelocity = plyVelocity;

            iTween.ValueTo(col.gameObject, iTween.Hash("from", actualVelocity, "to", Vector2.zero, "time", 1f, "onupdate", "ValueCallback", "onupdatetarget", this.gameObject));

            if(animation != null)
            {
                animation.play();
            }
           
            StartCoroutine(FixedDelayEnd());

            ply.GetComponent<Animator>().SetFloat("animDirection", 1f);
            ply.GetComponent<Animator>().SetBool("timeSlowed", true);

            SetPlyFall.stop = true;
            CanvasesController.NextCanvas();
        }
    }

    public void ValueCallback(Vector2 velocity)
    {
        plyRB.velocity = velocity;
    }

    /// <summary>
    /// If fixedDuration is under 1 s, the fall is released while the velocity tween is still
    /// writing to the body.
    /// </summary>
    IEnumerator FixedDelayEnd()
    {
        yield return new WaitForSeconds(fixedDuration);

        SetPlyFall.stop = false;

        ply.GetComponent<Animator>().SetBool("timeSlowed", false);
        CanvasesController.PreviousCanvas();
    }
}
