/*
 * Checks mix targets when the parent ColorBallsListener raises FinishedPuzzle. Each set flag
 * (purple, green, orange) adds one to the shared finished count if its two balls hold the two
 * primary colors that make it, in either order.
 */
using UnityEngine;

public class ColorPuzzleChecker : MonoBehaviour {

    public bool purple;
    public bool green;
    public bool orange;

    public ColorBallBehaviour colorBallOne;
    public ColorBallBehaviour colorBallTwo;

    Color red, blue, yellow;


	// Use this for initialization
	void Start () {
        GetComponentInParent<ColorBallsListener>().FinishedPuzzle += new ColorBallsListener.FinishedPuzzleEventHandler(Check);
        red = new Color(1f, 0f, 0f, 1f);
        blue = new Color(0f, 0f, 1f, 1f);
        yellow = new Color(1f, 1f, 0f, 1f);
        
	}

    void Check()
    {
        // Flags are checked independently, so one object with two flags set can add two.
        if (purple)
        {
            // For example, ball one red and ball two blue, or the reverse, counts as purple.
            if ((colorBallOne.paintedColor == red && colorBallTwo.paintedColor == blue) || (colorBallOne.paintedColor == blue && colorBallTwo.paintedColor == red))
            {
                ColorBallsListener.finished++;
            }

        }
        if (green)
        {
            if ((colorBallOne.paintedColor == blue && colorBallTwo.paintedColor == yellow) || (colorBallOne.paintedColor == yellow && colorBallTwo.paintedColor == blue))
            {
                ColorBallsListener.finished++;
            }
        }
        if (orange)
        {
            if ((colorBallOne.paintedColor == red && colorBallTwo.paintedColor == yellow) || (colorBallOne.paintedColor == yellow && colorBallTwo.paintedColor == red))
            {
                ColorBallsListener.finished++;
            }
        }
    }
}
