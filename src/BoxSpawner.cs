/*
 * Spawns one box at this object's position while the linked switch's SwitchToggler reports
 * activated, and marks that box dontRespawn. Another box is allowed only after this one has been
 * destroyed and a 1.5 s cooldown has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/BoxSpawner")]
public class BoxSpawner : MonoBehaviour {

    public GameObject switch1;
    SwitchToggler swc;
    public GameObject box;
    bool once;
    private GameObject currentBox;
    bool resetPipe;

    void Start () {
        swc = switch1.GetComponent<SwitchToggler>();
    }
	
	void Update () {
        if (swc.activated && !once && !resetPipe) {
            currentBox = Instantiate(box, transform.position, Quaternion.identity);
            once = true;

            currentBox.GetComponent<PickableObject>().dontRespawn = true;

            if (!resetPipe) {
                StartCoroutine(ResetPipe());
                resetPipe = true;
            }
        }

        // Unity's overloaded null check is true before any spawn and once the spawned box is
        // destroyed, and that re-arms spawning. While the box exists, once blocks a second spawn.
        if (currentBox == null) {
            once = false;
        }
	}

    /// <summary>
    /// This is the cooldown: spawning stays blocked for 1.5 s after each spawn, even if the box is
    /// destroyed sooner.
    /// </summary>
    IEnumerator ResetPipe() {
        yield return new WaitForSeconds(1.5f);
        resetPipe = false;
    }

}
