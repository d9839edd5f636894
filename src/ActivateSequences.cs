using UnityEngine;

/// <summary>
/// Only sequence1 is handled: it enables the boss fight, switches to canvas 2, fades in music and
/// removes this trigger.
/// </summary>
public class ActivateSequences : MonoBehaviour
{

    public bool sequence1;
    public bool sequence2;
    public bool sequence3;

    bool once;

    public AudioSource bossMusic;

    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && sequence1 && !once)
        {
            GetComponentInParent<BossFightSequence1>().enabled = true;
            once = true;
            CanvasesController.SetCanvas(2);
            // The fight hosts the fade, as this trigger is removed at the end of the frame.
            GetComponentInParent<BossFightSequence1>().StartCoroutine(AudioAutoFade.FadeAudio(2, "in", bossMusic));
            Destroy(gameObject);
        }
    }

}
