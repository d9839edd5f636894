using UnityEngine;

/// <summary>
/// Switches the lever on the same object back off after finishTime seconds of being on.
/// </summary>
public class SwitchOnTimer : MonoBehaviour
{

    SwitchActivator swa;
    public float finishTime;
    float timer;
    public AudioSource timerAudio;

    // Use this for initialization
    void Start()
    {
        swa = GetComponent<SwitchActivator>();
    }

    void FixedUpdate()
    {
        if (swa.activated)
        {
            // The timer only runs while on; turning the lever off early clears it below.
            timer += Time.deltaTime;

            if (timerAudio.isPlaying == false)
            {
                timerAudio.Play();
            }
        }
        if (timer >= finishTime || !swa.activated)
        {
            // Writing activated here lets SwitchActivator play its off sound and raise
            // SwitchDisabled on its next Update.
            swa.activated = false;
            timer = 0;
            if (timerAudio.isPlaying)
            {
                timerAudio.Stop();
            }
        }
    }
}
