/*
 * Moves a light that waits off screen beside the camera and flies into view when the static
 * hopeLightShowUp is set. It appears on the right, or on the left when left is set. While shown,
 * its lens flare is on and its voice fades in once. When the flag is cleared, the light drifts far
 * away, and three seconds later ResetValues hides it and fades the voice out. Both flags are
 * static, so other code steers every instance at once.
 */
using UnityEngine;
using System.Collections;

public class HopeLightAppear : MonoBehaviour
{
    public bool visible = false;

    public static bool hopeLightShowUp = false;
    public static bool left = false;
    Camera cam;
    Vector3 plusPos;
    Vector3 posInCamera;
    float cameraSize;
    Vector3 vecVel;

    bool resetOnce;

    AudioSource hopeVoice;
    bool playVoiceOnce = false;

    void Start()
    {
        cam = Camera.main;
        cameraSize = cam.orthographicSize;

        // Offsets from the camera: 15 units for the hidden spot and 3 for the shown spot.
        plusPos = new Vector3(15f, 0f, 0f);
        posInCamera = new Vector3(3f, 0f, 0f);

        hopeLightShowUp = false;

        hopeVoice = GetComponent<AudioSource>();
        playVoiceOnce = false;
        resetOnce = true;
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 7);

        if (!visible && left == false)
        {
            transform.position = cam.transform.position + plusPos;
        }

        if (!visible && left == true)
        {
            transform.position = cam.transform.position - plusPos;
        }

        if (hopeLightShowUp == true)
        {
            visible = true;
            GetComponent<LensFlare>().enabled = true;
            // Arms the reset so it runs once after the next hide.
            resetOnce = false;
            
            if (!playVoiceOnce)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(0.5f, "in", hopeVoice));
                playVoiceOnce = true;
            }
        }
    }
    
    void FixedUpdate()
    {
        if (hopeLightShowUp == true && left == false)
        {
            transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position + posInCamera, ref vecVel, Time.deltaTime * 30f);
        }

        if (hopeLightShowUp == true && left == true)
        {
            transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position - posInCamera, ref vecVel, Time.deltaTime * 30f);
        }

        if (hopeLightShowUp == false)
        {
            if (left == false)
            {
                // The leaving target scales the hidden offset by half the camera size; with size 5
                // that is 15 × 2.5 = 37.5 units to the side.
                transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position + (plusPos * (cameraSize * 0.5f)), ref vecVel, Time.deltaTime * 30f);
            }
            else
            {
                transform.position = Vector3.SmoothDamp(transform.position, cam.transform.position - (plusPos * (cameraSize * 0.5f)), ref vecVel, Time.deltaTime * 30f);
            }

            if (!resetOnce)
            {
                StartCoroutine(ResetValues());

                resetOnce = true;
            }
        }
    }

    IEnumerator ResetValues()
    {
        yield return new WaitForSeconds(3f);
        GetComponent<LensFlare>().enabled = false;
        visible = false;
        // playVoiceOnce is cleared only when the voice was still playing, so a voice that had
        // already stopped does not fade in again on the next show.
        if (hopeVoice.isPlaying)
        {
            StartCoroutine(AudioAutoFade.FadeAudio(0.2f, "out", hopeVoice));
            playVoiceOnce = false;
        }
    }
}
