using UnityEngine;

/// <summary>
/// Boss hit by stalagmites; canHarm is static, so every instance shares it and Start resets it to
/// true on each scene load.
/// </summary>
public class MotherfuckingBossBehaviour : MonoBehaviour
{
    public static bool canHarm;
    GameObject previousStalagmite;
    public BossFightSequence2 sequence2;
    public BossFightSequence1 sequence1;
    public GameObject endingPlatform;
    bool once;
    public AudioSource bossMusic;

    void Start()
    {
        canHarm = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A stalagmite counts only while its own canHarmBoss flag is set, so one stalagmite can
        // deal at most one point of damage.
        if(col.gameObject.tag == "Stalagmite" && canHarm && col.gameObject.GetComponent<BossFightStalagmite>().canHarmBoss) {
            BossHealth.health--;
            // Health is tested with != 0 after the decrement, so death plays exactly when the
            // count reaches zero; starting at 3 gives two Injured hits, then Death.
            if(BossHealth.health != 0) {
            GetComponent<GAF.Core.GAFMovieClip>().setSequence("Injured", true);
            GetComponent<GAF.Core.GAFMovieClip>().setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
            // BackToIdle removes itself when it runs, so each hit adds one handler and the Injured
            // clip then returns to Idle once.
            GetComponent<GAF.Core.GAFMovieClip>().on_stop_play += BackToIdle;
            col.gameObject.GetComponent<GAF.Core.GAFMovieClip>().setSequence("Destroy", true);    
            // Clearing the flag stops the same stalagmite from hurting the boss again while its
            // Destroy clip plays.
            col.gameObject.GetComponent<BossFightStalagmite>().canHarmBoss = false;
            }
            else {
            GetComponent<GAF.Core.GAFMovieClip>().setSequence("Death", true);
            GetComponent<GAF.Core.GAFMovieClip>().setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Once);
            GetComponent<GAF.Core.GAFMovieClip>().on_stop_play += PwnObdetixBoss;
            // A dead boss takes no further hits while the Death clip plays.
            canHarm = false;
            // Ending platform
            if(!once) {
                iTween.ScaleTo(endingPlatform, new Vector3(0.18f,0.09f,9.22f), 0.5f);
                once = true;
            }
            // Both fight sequences are switched off so nothing further spawns after death; a
            // quake of phase two ends here, as phase one's does when it is switched off.
            sequence2.StopStalagmites();
            sequence2.GetComponent<EarthquakeScript>().shake = 0;
            sequence2.enabled = false;
            sequence1.enabled = false;
            // Phase two hosts the fade, as this object goes inactive when the Death clip ends.
            sequence2.StartCoroutine(AudioAutoFade.FadeAudio(5.0f, "out", bossMusic));
            }
        }
    }

    void BackToIdle(GAFInternal.Core.IGAFMovieClip _clip)
    {
       GetComponent<GAF.Core.GAFMovieClip>().setSequence("Idle", true);     
       GetComponent<GAF.Core.GAFMovieClip>().setAnimationWrapMode(GAFInternal.Core.GAFWrapMode.Loop);
       GetComponent<GAF.Core.GAFMovieClip>().on_stop_play -= BackToIdle;
    }

    void PwnObdetixBoss(GAFInternal.Core.IGAFMovieClip _clip)
    {
        gameObject.SetActive(false);
    }
}
