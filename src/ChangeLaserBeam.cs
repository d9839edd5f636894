using UnityEngine;
using System.Collections;

public class ChangeLaserBeam : MonoBehaviour
{
    public SpriteRenderer changeLaser;
    SpriteRenderer mySprite;
	// Use this for initialization
	void Start ()
    {
        mySprite = GetComponent<SpriteRenderer>();
	}

    /// <summary>
    /// The beam sprite hides 0.3 s after a LaserBlocker enters, and the changeLaser sprite, if set,
    /// is shown in its place.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "LaserBlocker")
        {
            StartCoroutine(EnableDisable());
        }
    }

    /// <summary>
    /// On exit the swap is undone at once, without the delay, and a swap still pending is dropped.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "LaserBlocker")
        {
            StopAllCoroutines();
            mySprite.enabled = true;
            if (changeLaser != null)
            {
                changeLaser.enabled = false;
            }
        }
    }

    IEnumerator EnableDisable()
    {
        yield return new WaitForSeconds(0.3f);
        mySprite.enabled = false;
        if (changeLaser != null)
        {
            changeLaser.enabled = true;
        }
        

    }
}
