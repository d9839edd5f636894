/*
 * When a Player-tagged collider enters the trigger, this waits time seconds and then enables the
 * PlatformTweener on the same object.
 */
using UnityEngine;
using System.Collections;

public class Otherworld_fallCombination : MonoBehaviour {

    private PlatformTweener pt;
    public float time;
    private int previous;

	// Use this for initialization
	void Start () {
        pt = GetComponent<PlatformTweener>();
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Each entry starts its own delayed coroutine.
            StartCoroutine(StartTurning());
        }
    }

    IEnumerator StartTurning()
    {
        yield return new WaitForSeconds(time);
        pt.enabled = true;
    }
}
