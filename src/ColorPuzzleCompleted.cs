/*
 * When the color puzzle completes, tweens every child to green over one second and sets
 * completedPuzzle, the flag the door reads each physics step.
 */
using UnityEngine;

public class ColorPuzzleCompleted : MonoBehaviour {

    public bool completedPuzzle;
	// Use this for initialization
	void Start () {
        ColorBallsListener.CompletedPuzzle += new ColorBallsListener.CompletedPuzzleEventHandler(ActivateBalls);
	}

    void ActivateBalls()
    {
        foreach (Transform ball in transform)
        {
            iTween.ColorTo(ball.gameObject, iTween.Hash("color", Color.green, "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
        }
        // Stays true; nothing here clears it.
        completedPuzzle = true;
    }

    void OnDisable()
    {
        ColorBallsListener.CompletedPuzzle -= new ColorBallsListener.CompletedPuzzleEventHandler(ActivateBalls);
    }
}
