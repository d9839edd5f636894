/*
 * Fades an AudioSource in or out over timer seconds as a coroutine that the caller must start with
 * StartCoroutine. While the fade runs, any SetAudioVolumeFromOptions on the same object is
 * disabled, and it is enabled again afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/AudioAutoFade")]
public class AudioAutoFade : MonoBehaviour
{
    public static IEnumerator FadeAudio(float timer, string fadeType, AudioSource audio)
    {
        if (fadeType == "in" && !audio.isPlaying)
        {
            audio.Play();
        }

        // A fade in climbs from 0 to the volume the source had when called. Any fadeType other
        // than "in" fades to 0, but only "out" stops playback at the end.
        float start = fadeType == "in" ? 0f : audio.volume;
        float end = fadeType == "in" ? audio.volume : 0f;
        float i = 0f;
        // Progress per second, so timer 2 gives 0.5 per second and about two seconds to pass 1;
        // Lerp clamps the overshoot on the last step.
        float step = 1f / timer;

        if (audio.gameObject.GetComponent<SetAudioVolumeFromOptions>() != null)
        {
            audio.gameObject.GetComponent<SetAudioVolumeFromOptions>().enabled = false;
        }

        while (i <= 1f)
        {
            i += step * Time.deltaTime;
            audio.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }

        if (fadeType == "out" && audio.isPlaying)
        {
            audio.Stop();
        }

        if (audio.gameObject.GetComponent<SetAudioVolumeFromOptions>() != null)
        {
            audio.gameObject.GetComponent<SetAudioVolumeFromOptions>().enabled = true;
        }
    }
}
