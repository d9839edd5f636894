/*
 * Plays the ending when the player enters the trigger with goodEnding set. It zooms the camera in,
 * starts the good-ending song, freezes the player and, after seven seconds, turns on the level
 * fade and the credits. BlackPlayer and BlackEverything form a longer timed sequence: the camera
 * pans to a target and zooms out, then groups of objects turn black phase by phase before the fade
 * and credits.
 */
using System.Collections;
using UnityEngine;
using GAF.Core;

public class SetEnding : MonoBehaviour
{
	public bool killElin, goodEnding;

    public GameObject ply;
    public GameObject targetCamPosInTheEnd;
    public GameObject[] phaseOneBlacks;
    public GameObject[] phaseTwoBlacks;
    public GameObject[] phaseThreeBlacks;
    public GameObject[] phaseFourBlacks;
    public ParticleSystem cameraParticles;

    public GAFBakedMovieClip friend;

    public AudioSource endSong;
    public AudioSource goodEndingSong;

    public GameObject credits;
    public GameObject levelFade;

    bool ended, once;

    Vector3 smoothDampVelocity = Vector3.zero;

    public SpriteRenderer blackGradient;

    public GameObject elinFriend;

    /// <summary>
    /// Keeps the gradient's tint white and sets only its alpha, from 0 (transparent) to 1 (opaque).
    /// </summary>
    void ColorAlpha(float value)
    {
        blackGradient.color = new Color(1, 1, 1, value);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {        
        if (col.gameObject.tag == "Player")
        {
            if (goodEnding)
            {
                // iTween calls SetOrtoCamSize on this object by name on each update, so renaming
                // that method breaks the zoom. Here speed sets the rate of change, not a duration.
                iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", 2, "speed", 0.15f, "onupdate", "SetOrtoCamSize", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));

                if (!goodEndingSong.isPlaying)
                {
                    goodEndingSong.Play();
                }

                ply.GetComponent<Animator>().SetBool("goodEnd", true);
                // A static body and cleared movement flags keep the player in place while the end
                // animation plays.
                ply.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

                PlayerBehaviour.DisablePlayerSound();
                PlayerBehaviour.canPlyMove = false;
                PlayerBehaviour.crawlCanMove = false;
                ply.GetComponent<PlayerBehaviour>().enabled = false;

                StartCoroutine(InstantBlack());
            }
        }
    }

    IEnumerator InstantBlack()
    {
        yield return new WaitForSeconds(7);
        
        // A fade time of zero makes the screen cover appear at once.
        iTween.FadeTo(levelFade, 1, 0);
        credits.GetComponent<RollCredits>().scroll = true;
    }

    IEnumerator BlackPlayer()
    {
        yield return new WaitForSeconds(12);
        
        Camera.main.GetComponent<CameraFollowPlayer>().followPlayer = false;
        Camera.main.GetComponent<CameraFollowPlayer>().followSpeed = 0;
        iTween.MoveTo(Camera.main.gameObject, targetCamPosInTheEnd.transform.position, 32);
        CanvasesController.ScaleCurrentCanvas(6f, 1.25f);
        iTween.ValueTo(Camera.main.gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", 4, "speed", 0.35f, "onupdate", "SetOrtoCamSize", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));

        StartCoroutine(BlackEverything());
    }

    /// <summary>
    /// Timing after start: phase one at 5 s, phase two and the particle stop at 7 s, phase three at
    /// 10 s, fade at 18 s and credits at 18.5 s. Each colour change takes 2 s.
    /// </summary>
    IEnumerator BlackEverything()
    {
        yield return new WaitForSeconds(5f);

        foreach (GameObject point in phaseOneBlacks)
        {
            iTween.ColorTo(point, new Color32(0, 0, 0, 255), 2);
        }

        yield return new WaitForSeconds(2);

        foreach (GameObject point in phaseTwoBlacks)
        {
            iTween.ColorTo(point, new Color32(0, 0, 0, 255), 2);
        }

        cameraParticles.Stop();

        yield return new WaitForSeconds(3);

        foreach (GameObject point in phaseThreeBlacks)
        {
            iTween.ColorTo(point, new Color32(0, 0, 0, 255), 2);
        }

        yield return new WaitForSeconds(8);

        iTween.FadeTo(levelFade, 1, 0.4f);

        yield return new WaitForSeconds(0.5f);

       credits.GetComponent<RollCredits>().scroll = true;

        Destroy(elinFriend);
    }

    public void SetOrtoCamSize(float value)
    {
        Camera.main.orthographicSize = value;
    }
}
