/*
 * Drives a spinning falling rock. It rotates 3.5 degrees each physics step until its first
 * collision, which plays its sound. Its first hit on anything not tagged Player or Vine destroys
 * the linked spike box, scatters box gib prefabs loaded from Resources, and ends its lethality.
 * Before that, touching the player sets the player's dead flag. Landing on an object tagged
 * RockPinTorns freezes the rock and disables the PickableObject found by GetComponentInChildren.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FallingRock")]
public class FallingRock : MonoBehaviour {

    Rigidbody2D rb;
    public GameObject spikeybox;
    bool firstImpact;
    GameObject gib1, gib2, gib3, gib4;
    bool stopAddingForce;
    /// <summary>
    /// True until the first collision with something not tagged Player or Vine. After that, both
    /// the gib burst and the kill on contact are skipped.
    /// </summary>
    bool deadly = true;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
        // Needs prefabs with these names in a Resources folder, loaded once per rock at start.
        gib1 = (GameObject)Resources.Load("BoxGib1");
        gib2 = (GameObject)Resources.Load("BoxGib2");
        gib3 = (GameObject)Resources.Load("BoxGib3");
        gib4 = (GameObject)Resources.Load("BoxGib4");
    }

    IEnumerator AddConstantForce() {
        while (!stopAddingForce) {
            float rand = Random.Range(-.9f, .9f);
            rb.AddForce(new Vector2(rand, 0), ForceMode2D.Impulse);
            yield return new WaitForSeconds(1);
        }
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        if (!firstImpact) {
            transform.Rotate(new Vector3(0, 0, 3.5f));
        }
	}

    void OnCollisionEnter2D(Collision2D col) {

        if (!firstImpact)
        {
            GetComponent<AudioSource>().Play();
            firstImpact = true;
            stopAddingForce = true;
        }


        if (col.gameObject.tag != "Player" && col.gameObject.tag != "Vine" && deadly)
        {
            deadly = false;
            Destroy(spikeybox);
            // The int overload excludes the upper bound, so rando is 4 or 5 and the inclusive loop
            // spawns 5 or 6 gibs. Each gib is one of the four prefabs (1 to 4), with a random Z
            // rotation in whole degrees from 0 to 359.
            int rando = Random.Range(4, 6);
            for (int i = 0; i <= rando; ++i) {
                int gibNumber = Random.Range(1, 5);
                if (gibNumber == 1) {
                    Instantiate(gib1, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
                else if (gibNumber == 2) {
                    Instantiate(gib2, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
                else if (gibNumber == 3) {
                    Instantiate(gib3, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
                else if (gibNumber == 4) {
                    Instantiate(gib4, transform.position, Quaternion.Euler(new Vector3(0, 0, Random.Range(0, 360))));
                }
            }
        }

        // Any hit that is not the player already cleared deadly above, so this only fires when the
        // player is hit before the rock's first other impact.
        if (col.gameObject.tag == "Player" && deadly) {
             PlayerBehaviour.dead = true;
             PlayerBehaviour.chaoticDeath = false;
        }

        // This tag also passes the gib check above, so a rock that is still deadly breaks the
        // spike box on the same contact before it is pinned.
        if (col.gameObject.tag == "RockPinTorns"){
            rb.isKinematic = true;
            transform.GetComponentInChildren<PickableObject>().enabled = false;
        }

    }
}
