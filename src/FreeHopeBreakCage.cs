/*
 * Breaks a cage open once the parent FreeHopePiece reports freeLight. Update captures the break
 * targets once, and FixedUpdate then eases the three cage parts apart while the freed piece rises
 * and its glow fades. On the first break step, CallForHope waits 0.9 s, shows the hope light,
 * picks a random thank-you line and starts the cutscene dialog. AutoDestroy closes that dialog
 * after 4 s, and Stop removes the whole parent object 10 s later. The talking state is shared with
 * other classes through static fields.
 */
using UnityEngine;
using System.Collections;

public class FreeHopeBreakCage : MonoBehaviour
{
    //cage parts
    public GameObject frontCage;
    public GameObject baseCage;
    public GameObject backCage;
    public GameObject hopePiece;
    public SpriteRenderer hopeHeart;

    /// <summary>
    /// Taken from hopePiece rather than from this object; its brightness is faded to 0 during the
    /// break.
    /// </summary>
    LensFlare lens;

    Vector3 hopePieceMoveTo;

    //ref to free hope piece
    FreeHopePiece fhp;

    public bool breakCage;
    /// <summary>
    /// Guards the target capture so targets are computed from positions at the moment of the break,
    /// not recomputed every frame.
    /// </summary>
    bool breakValues;

    Vector3 breakToLeft;
    Vector3 breakToRight;

    Vector3 rotationLeft;
    Vector3 rotationRight;

    bool callHope;

    bool destroyOnce;

    string whatToSay;

    string[] thankWords = new string[]
    {
        "That was one of my kind, thank you!",
        "Thank you for helping, Elin!",
        "You truly are wonderful, thanks!",
        "Thanks for saving her!"
    };

    void Start()
    {
        fhp = GetComponentInParent<FreeHopePiece>();
        lens = hopePiece.GetComponent<LensFlare>();
    }

    void Update()
    {
        if (fhp.freeLight)
        {
            breakCage = true;

            if (breakValues == false)
            {
                // For example, with the cage at (5, 2, 0) the left target is (4.7, 1, 0) and the
                // right target is (5.3, 1, 0): each side drops one unit and spreads 0.3.
                breakToLeft = transform.position - new Vector3(0.3f, 1, 0);
                breakToRight = transform.position + new Vector3(0.3f, -1, 0);

                rotationLeft = new Vector3(0, 0, 60);
                rotationRight = new Vector3(0, 0, -60);

                // The freed piece rises one unit from where it was when the cage broke.
                hopePieceMoveTo = hopePiece.transform.position + new Vector3(0, 1, 0);

                breakValues = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (breakCage)
        {
            // Lerp from the current value with a factor of deltaTime covers a fixed fraction of
            // the remaining gap each step, so each part slows as it nears its target.
            frontCage.transform.position = Vector3.Lerp(frontCage.transform.position, breakToLeft, Time.deltaTime);
            frontCage.transform.localRotation = Quaternion.Slerp(frontCage.transform.localRotation, Quaternion.Euler(rotationLeft), Time.deltaTime);

            backCage.transform.position = Vector3.Lerp(backCage.transform.position, breakToRight, Time.deltaTime);
            backCage.transform.localRotation = Quaternion.Slerp(backCage.transform.localRotation, Quaternion.Euler(rotationRight), Time.deltaTime);

            // The base shares the back part's target and tilt, so the two fall together to the
            // right.
            baseCage.transform.position = Vector3.Lerp(baseCage.transform.position, breakToRight, Time.deltaTime);
            baseCage.transform.localRotation = Quaternion.Slerp(baseCage.transform.localRotation, Quaternion.Euler(rotationRight), Time.deltaTime);

            hopePiece.transform.position = Vector3.Lerp(hopePiece.transform.position, hopePieceMoveTo, Time.deltaTime);
            hopeHeart.color = Color.Lerp(hopeHeart.color, new Color32(255, 255, 255, 0), Time.deltaTime);
            lens.brightness = Mathf.Lerp(lens.brightness, 0, Time.deltaTime * 0.8f);

            // callHope ensures the dialog coroutine starts only on the first break step.
            if (callHope == false)
            {
                StartCoroutine(CallForHope());
                callHope = true;
            }
        }

        // This branch runs every step once dialog is done, clearing the shared dialog state
        // repeatedly; destroyOnce limits it to starting Stop once.
        if (callHope && CutsceneDialog.doneTalking)
        {
            HopeLightAppear.hopeLightShowUp = false;
            DialogChangeLanguage.noOrdinaryText = false;
            DialogChangeLanguage.ClearAllLists();

            if (destroyOnce == false)
            {
                StartCoroutine(Stop());
                destroyOnce = true;
            }
        }
    }

    IEnumerator CallForHope()
    {
        yield return new WaitForSeconds(0.9f);

        //spawn hope
        HopeLightAppear.hopeLightShowUp = true;

        // Range with int bounds is the int overload, so the upper bound is excluded and
        // the index stays within thankWords.
        int randomIndex = Random.Range(0, thankWords.Length);
        whatToSay = thankWords[randomIndex];

        DialogChangeLanguage.General_FreeHopePieceTalk();
        // The chosen index is handed to DialogChangeLanguage together with the English line passed
        // to SetSubtitles.
        DialogChangeLanguage.noOrdinaryTextIndex = randomIndex;
        DialogChangeLanguage.noOrdinaryText = true;

        CutsceneDialog.SetSubtitles(whatToSay);
        CutsceneDialog.StartTalking(true);

        StartCoroutine(AutoDestroy());
    }

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(10);
        // Destroys the parent, which removes the FreeHopePiece and this cage with it.
        Destroy(transform.parent.gameObject);
    }

    IEnumerator AutoDestroy()
    {
        // After 4 s the light and dialog are shut off even if talking has not finished, and
        // removal is scheduled.
        yield return new WaitForSeconds(4);
        HopeLightAppear.hopeLightShowUp = false;
        CutsceneDialog.StopTalking();
        DialogChangeLanguage.noOrdinaryText = false;
        DialogChangeLanguage.ClearAllLists();
        StartCoroutine(Stop());
    }
}
