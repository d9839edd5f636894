/*
 * When the player enters while bf.special is false, this portal and its paired portal are both
 * deactivated after a 0.4-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossPortalBehavior : MonoBehaviour {

    public GameObject otherPortal;
    public BossFightSequence2 bf;

	void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player" && !bf.special)
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.4f);
        this.gameObject.SetActive(false);
        otherPortal.SetActive(false);
    }
}
