/*
 * A puzzle ball that reacts whenever a color switch is stepped on. If the listener's step count
 * then equals its index, it tweens to that color, records it in paintedColor and raises
 * FinishedColoring when the tween ends. A puzzle reset tweens it back to the color it had when
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class ColorBallBehaviour : MonoBehaviour {

    public delegate void FinishedColoringEventHandler();
    public static FinishedColoringEventHandler FinishedColoring;
    public int index;
    public Color paintedColor;
    Color startColor;

    void OnEnable()
    {
        startColor = GetComponent<SpriteRenderer>().color;
        ColorButtonSwitch.SwitchStepped += new ColorButtonSwitch.SwitchSteppedEventHandler(ChangeColor);
        ColorBallsListener.ResetPuzzle += new ColorBallsListener.ResetPuzzleEventHandler(ResetColor);
    }

    void ChangeColor(Color color)
    {
        StartCoroutine(ColorIt(color));
    }

    IEnumerator ColorIt(Color color)
    {
        // The short wait lets the listener's increment from the same event land first, so step one
        // (times 1) colors the ball whose index is 1.
        yield return new WaitForSeconds(0.01f);
        if (ColorBallsListener.times == index)
        {
            iTween.ColorTo(gameObject, iTween.Hash("color", color, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "OnFinishedColoring", "oncompletetarget", gameObject));
            paintedColor = color;
        }
        
    }

    void ResetColor()
    {
        iTween.ColorTo(gameObject, iTween.Hash("color", startColor, "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
        paintedColor = startColor;
    }

    void OnFinishedColoring()
    {
        if (FinishedColoring != null)
            FinishedColoring();
    }

    void OnDisable()
    {
        ColorButtonSwitch.SwitchStepped -= new ColorButtonSwitch.SwitchSteppedEventHandler(ChangeColor);
        ColorBallsListener.ResetPuzzle -= new ColorBallsListener.ResetPuzzleEventHandler(ResetColor);
    }
}
