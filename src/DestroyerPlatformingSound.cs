/*
 * Plays this object's sound while the referenced door's x lies within a window fixed from its
 * starting position, and stops the sound outside it.
 */
using UnityEngine;

public class DestroyerPlatformingSound : MonoBehaviour
{
    public GameObject buttonDoor;
    ButtonDoor bd;
    AudioSource audio;
    float startX;
    float endX;
    bool moving;
    bool once;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        bd = buttonDoor.GetComponent<ButtonDoor>();
        startX = buttonDoor.transform.position.x + 0.3f;
        // With the door at x = 10 and offset.x = 5, endX = 10.3 + 5 - 0.6 = 14.7, so the sound plays for x
        // in 10.3..14.7.
        endX = startX + bd.offset.x - 0.6f;
    }


    void Update()
    {
        // Checked every frame: play starts only if not already playing, and stop runs only if
        // playing, so crossing the window edge starts or stops the sound once.
        if (buttonDoor.transform.position.x >= startX && buttonDoor.transform.position.x <= endX) {
            moving = true;
        }
        else moving = false;

        if (moving && !audio.isPlaying) {
            audio.Play();
        }
        if (!moving && audio.isPlaying) {
            audio.Stop();
        }
    }
}
