/*
 * Lets the player untie a balloon once. An icon (the first child) grows while the player stands in
 * the trigger. The action button then frees the balloon, plays the untie animation and fades in
 * the flight song.
 */
using UnityEngine;

public class RopeBalloon : MonoBehaviour
{
    GameObject usableIcon;
    public GameObject balloon;
    Vector3 usableIconSize;

    bool canUse;

    GAF.Core.GAFBakedMovieClip clip;

    public AudioSource flightSong;

    private void Start()
    {

        usableIcon = transform.GetChild(0).gameObject;
        usableIconSize = usableIcon.transform.localScale;
        clip = GetComponent<GAF.Core.GAFBakedMovieClip>();

        // The icon's original scale is stored first for the grow tween, then the icon shrinks to
        // zero so it stays hidden until the player arrives.
        iTween.ScaleTo(usableIcon, new Vector3(0, 0, 0), 1.5f);
    }

    private void OnEnable()
    {
        Button_Action.ActionButtonPressed += RopeAction;
    }

    private void OnDisable()
    {
        Button_Action.ActionButtonPressed -= RopeAction;
    }

    private void RopeAction()
    {
        if (canUse)
        {
            clip.setSequence("untied", true);
            balloon.GetComponent<Rigidbody2D>().isKinematic = false;
            balloon.GetComponent<AirBalloonControls>().tied = false;
            // Disabling the component runs OnDisable, which unsubscribes RopeAction, so the rope
            // can be untied only once.
            GetComponent<RopeBalloon>().enabled = false;
            StartCoroutine(AudioAutoFade.FadeAudio(1, "in", flightSong));
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {

            iTween.ScaleTo(usableIcon, usableIconSize, 0.5f);
            canUse = true;

        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {

            iTween.ScaleTo(usableIcon, new Vector3(0, 0, 0), 0.5f);
            canUse = false;
        }
    }
}
