/*
 * Trigger that turns on tutorial prompts: when an object tagged Player enters, it sets
 * showTutorial on the shift, portals and balloon-entering managers whose flags are ticked, and
 * when an object tagged Balloon enters it can set the balloon-movement one.
 */
using UnityEngine;

public class ACTITutorials : MonoBehaviour {

    public bool showShift;
    public bool showPortals;
    public bool showBalloonEntering;
	public bool showBalloonMovement;

    public TutorialEventManager shift;
    public TutorialEventManager portals;
    public TutorialEventManager balloonEntering;
	public TutorialEventManager balloonMovement;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (showShift)
                shift.showTutorial = true;
            if (showPortals)
                portals.showTutorial = true;
            if (showBalloonEntering)
                balloonEntering.showTutorial = true;
        }
        else if (col.gameObject.tag == "Balloon")
        {
			if (showBalloonMovement)
				balloonMovement.showTutorial = true;
        }
    }
}
