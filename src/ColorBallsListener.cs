/*
 * Counts color-switch steps. On the sixth it waits 0.3 s and raises FinishedPuzzle so the checkers
 * can add to finished. After another 0.1 s it raises CompletedPuzzle if three matched; otherwise
 * it raises ResetPuzzle and zeroes both counters. times and finished are static and shared with
 * the balls and checkers.
 */
using UnityEngine;
using System.Collections;

public class ColorBallsListener : MonoBehaviour {

    public delegate void FinishedPuzzleEventHandler();
    public event FinishedPuzzleEventHandler FinishedPuzzle;

    public delegate void ResetPuzzleEventHandler();
    public static event ResetPuzzleEventHandler ResetPuzzle;

    public delegate void CompletedPuzzleEventHandler();
    public static event CompletedPuzzleEventHandler CompletedPuzzle;

    public static int times = 0;
    public static int finished;

    void OnEnable()
    {
        ColorButtonSwitch.SwitchStepped += new ColorButtonSwitch.SwitchSteppedEventHandler(IncreaseTimes);
        // Reset on enable because the static counters outlive the object.
        times = 0;
        finished = 0;
    }

    void IncreaseTimes(Color color)
    {
        // Steps after the sixth are ignored until a reset zeroes times; on success times stays at
        // 6, so no further count or check runs.
        if (times != 6)
        {
            times++;
            if (times == 6)
            {
                StartCoroutine(CheckFinished());
            }
        }
    }

    IEnumerator CheckFinished()
    {
        yield return new WaitForSeconds(0.3f);
        OnFinishedPuzzle();
        yield return new WaitForSeconds(0.1f);
        if (finished == 3)
        {
            OnCompletedPuzzle();
        }
        else
        {
            OnResetPuzzle();
            finished = 0;
            times = 0;
        }
    }

    void OnFinishedPuzzle()
    {
        if (FinishedPuzzle != null)
            FinishedPuzzle();
    }

    void OnResetPuzzle()
    {
        if (ResetPuzzle != null)
            ResetPuzzle();
    }

    void OnCompletedPuzzle()
    {
        if (CompletedPuzzle != null )
            CompletedPuzzle ();
    }

    void OnDisable()
    {
        ColorButtonSwitch.SwitchStepped -= new ColorButtonSwitch.SwitchSteppedEventHandler(IncreaseTimes);
    }
}
