/*
 * Subscribes PlaySound to the GoneUp event of every PlatformTweener on this object or its
 * children, so this object's AudioSource plays whenever any of them raises it.
 */
using UnityEngine;

public class OutOfGroundSpikesSoundEffect : MonoBehaviour
{

    private PlatformTweener[] pt;

	// Use this for initialization
	void Start ()
    {
        pt = this.gameObject.GetComponentsInChildren<PlatformTweener>();

        foreach (PlatformTweener ptt in pt)
        {
            ptt.GoneUp += PlaySound;
        }

	}

    private void PlaySound() 
    {
        this.gameObject.GetComponent<AudioSource>().Play(); 
    }
}
