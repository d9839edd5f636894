/*
 * Fades its sprite toward green at rate three while finalLaser's renderer is shown, and back
 * toward white at rate one otherwise, so it turns green faster than it clears.
 */
using UnityEngine;

public class FinalLaserLit : MonoBehaviour {

    public SpriteRenderer finalLaser;
    SpriteRenderer mySprite;
    Color green;
	// Use this for initialization
	void Start ()
    {
        mySprite = GetComponent<SpriteRenderer>();
        green = Color.green;
	}

    void FixedUpdate()
    {
        if (finalLaser.enabled)
        {
            mySprite.color = Color.Lerp(mySprite.color, green, Time.deltaTime * 3);

        }
        else
        {
            mySprite.color = Color.Lerp(mySprite.color, Color.white, Time.deltaTime);
        }

    }
}
