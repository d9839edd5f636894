/*
 * Plays a scripted boss entrance when the player walks into this trigger. Entering freezes the
 * player and starts a timed chain: the boss clip plays, the camera shakes, the arms switch on one
 * by one, and then the ground drops the player. Once Shatter sets triggered, Update slides the two
 * ground pieces outward, and it stops when shattered is set 5 seconds later. The sequence runs as
 * nested coroutines, so the delays add up to about 0.1 + 3.24 + arms × 0.15 + 1.5 seconds before
 * the floor opens.
 */
using System.Collections;
using UnityEngine;
using GAF.Core;
using GAF.Assets;
using GAFInternal.Core;

public class EndingController : MonoBehaviour
{

    public GAFMovieClip boss;
    public EdgeCollider2D shatteringCollider;
    public GameObject shatteringGroundLeft, shatteringGroundRight;
    public GameObject cam;
    GameObject ply;
    bool triggered;
    bool shattered;
    bool once;
    public GameObject[] bossArms;
    int armsIndex;
    public AudioSource startMusic;

    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
        // Runs only in the 5-second window between Shatter setting triggered and setting
        // shattered.
        if (triggered && !shattered)
        {
            // Each frame the Lerp covers a share of the remaining gap equal to deltaTime × 0.5, so
            // at 60 fps that is about 0.83%. The pieces ease toward x = -3.6 and 3.89 without ever
            // quite reaching them.
            shatteringGroundLeft.transform.localPosition = Vector3.Lerp (shatteringGroundLeft.transform.localPosition, new Vector3 (-3.6f, shatteringGroundLeft.transform.localPosition.y, 0f), Time.deltaTime * 0.5f);
            shatteringGroundRight.transform.localPosition = Vector3.Lerp (shatteringGroundRight.transform.localPosition, new Vector3 (3.89f, shatteringGroundLeft.transform.localPosition.y, 0f), Time.deltaTime * 0.5f);
        }
    }

    void FixedUpdate()
    {
        if (once)
        {
            once = false;
        }
    }

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.tag == "Player" && triggered == false)
        {
            PlayerBehaviour.canPlyMove = false;
            ply = col.gameObject;
            col.gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0f, 0f);
            StartCoroutine (BossAppear ());
            // Turning off this trigger's own collider stops the sequence from starting again.
            GetComponent<BoxCollider2D> ().enabled = false;
            StartCoroutine (AudioAutoFade.FadeAudio (0.5f, "in", startMusic));
        }
    }

    IEnumerator BossAppear ()
    {
        yield return new WaitForSeconds (0.1f);
        boss.play ();
        // When the intro clip stops playing, BossLaugh switches the boss to its looping attack
        // sequence.
        boss.on_stop_play += BossLaugh;
        yield return new WaitForSeconds (3.24f);
        // When the 3-second shake ends, iTween calls StopStalagmites on this object.
        iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("amount", new Vector3 (0.05f, 0.05f, 0f), "time", 3, "oncomplete", "StopStalagmites", "oncompletetarget", gameObject));
        for (int i = 0; i < bossArms.Length; i++)
        {
            yield return new WaitForSeconds (0.15f);
            bossArms [i].SetActive (true);
        }
        once = true;
        StartCoroutine (Shatter ());
    }

    IEnumerator Shatter ()
    {
        yield return new WaitForSeconds (1.5f);
        ply.GetComponent<Animator> ().SetBool ("jumping", false);
        ply.GetComponent<Animator> ().SetBool ("jumpingDown", true);
        cam.GetComponent<CameraFollowPlayer> ().followSpeed = 10f;
        triggered = true;
        // Gravity is restored here and the shattering collider is removed, so the player falls
        // through the gap.
        ply.GetComponent<Rigidbody2D> ().gravityScale = 1f;
        shatteringCollider.enabled = false;
        yield return new WaitForSeconds (5f);
        shattered = true;
    }


    void BossLaugh (IGAFMovieClip _clip)
    {
        boss.setSequence ("Special Attack", true);
        boss.setAnimationWrapMode (GAFWrapMode.Loop);
    }
}
