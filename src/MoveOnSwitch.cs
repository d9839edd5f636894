/*
 * Moves this object with iTween to one of two offsets from its start position, depending on which
 * switch is activated; the true switch wins when both are. A saved PomeriMovingWall value of 1
 * places it at the true target right away in Start.
 */
using UnityEngine;

public class MoveOnSwitch : MonoBehaviour
{

    public GameObject trueSwitch;
    public GameObject fakeSwitch;
    SwitchActivator trueSwitchScript;
    SwitchActivator fakeSwitchScript;


    Vector3 startPos;
    public Vector3 trueOffset;
    public Vector3 fakeOffset;
    Vector3 trueTargetPos;
    Vector3 fakeTargetPos;


    public float moveTime;

    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
        trueTargetPos = startPos + trueOffset;
        fakeTargetPos = startPos + fakeOffset;

        trueSwitchScript = trueSwitch.GetComponent<SwitchActivator>();
        // fakeSwitch is optional; Update checks it for null before reading fakeSwitchScript.
        if (fakeSwitch != null)
        {
            fakeSwitchScript = fakeSwitch.GetComponent<SwitchActivator>();
        }

        if (PlayerPrefs.GetFloat("PomeriMovingWall") == 1)
        {
            transform.position = trueTargetPos;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTo is called every frame while a switch stays activated, so a new tween toward the
        // same target is requested each frame.
        if (trueSwitchScript.activated)
        {
            iTween.MoveTo(gameObject, trueTargetPos, moveTime);
        }
        else if (fakeSwitch != null)
        {
            if (fakeSwitchScript.activated)
            {
                iTween.MoveTo(gameObject, fakeTargetPos, moveTime);
            }
        }

    }
}
