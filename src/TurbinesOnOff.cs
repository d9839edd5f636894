/*
 * Cycles the WindTurbine on this object without end. turnOffDelay seconds after enabling it is
 * switched off, turnOnDelay seconds later it is switched back on, and the coroutine then restarts
 * itself.
 */
using UnityEngine;
using System.Collections;

public class TurbinesOnOff : MonoBehaviour {

    public float turnOnDelay;
    public float turnOffDelay;
    WindTurbine turbine;
    void OnEnable()
    {
        turbine = GetComponent<WindTurbine>();
        StartCoroutine(TurnItOffOn());
    }

    IEnumerator TurnItOffOn()
    {
        yield return new WaitForSeconds(turnOffDelay);
        turbine.enabled = false;
        yield return new WaitForSeconds(turnOnDelay);
        turbine.enabled = true;
        StartCoroutine(TurnItOffOn());
    }
}
