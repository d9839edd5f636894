/*
 * Waits a delay in real seconds by comparing Time.realtimeSinceStartup against an end time and
 * yielding once per check; the outer loop runs only once.
 */
using UnityEngine;
using System.Collections;

public static class CoroutineUtilities {
    public static IEnumerator WaitForRealTime(float delay)
    {
        while (true)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return new WaitForSeconds(0f);
            }
            break;
        }
    }
}
