/*
 * Defuses falling rocks that enter this trigger. Any object carrying DeathTouch has it disabled
 * and flagged disabled. If that object also has an AudioSource, its IndianaRocksSound is told not
 * to replay. The objects named Big Rock or Medium Rock then fade their sound out over 0.5 s, and
 * the AudioSource is switched off 0.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

public class IndianaDisableDeathTouch : MonoBehaviour {


    void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.GetComponent<DeathTouch>() != null)
        {
            col.gameObject.GetComponent<DeathTouch>().enabled = false;
            col.gameObject.GetComponent<DeathTouch>().disabled = true;

            if (col.gameObject.GetComponent<AudioSource>() != null){
                // Expects every object that has both DeathTouch and an AudioSource to also carry
                // IndianaRocksSound.
                col.gameObject.GetComponent<IndianaRocksSound>().dontPlayAgain = true;

                //FADE OUT
                if (col.gameObject.name == "Big Rock"){
                    StartCoroutine(AudioAutoFade.FadeAudio(.5f, "out", col.gameObject.GetComponent<AudioSource>()));
                } else if (col.gameObject.name == "Medium Rock"){
                    StartCoroutine(AudioAutoFade.FadeAudio(.5f, "out", col.gameObject.GetComponent<AudioSource>()));
                }

                StartCoroutine(DisableAudio(col.gameObject.GetComponent<AudioSource>()));
            }
        }

    }

    IEnumerator DisableAudio(AudioSource audio){
        // Waiting the same 0.5 s as the fade lets the fade finish before the source is disabled;
        // other rocks' sound is simply cut at that point.
        yield return new WaitForSeconds(.5f);
        audio.enabled = false;
    }
}
