/*
 * While FadeWall.silentRain is set, eases the attached AudioSource's volume each frame toward
 * 0.03.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/SilentRain")]
public class SilentRain : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (FadeWall.silentRain) {
            GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0.03f, Time.deltaTime * 0.75f);
        }
    }
}
