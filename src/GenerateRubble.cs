/*
 * Spawns a rubble prefab every 1 to 2 seconds, for as long as this runs. Each piece appears at
 * this object's height, at a random x between its own x and half its box collider's width to the
 * right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/GenerateRubble")]
public class GenerateRubble : MonoBehaviour {

    public GameObject rubble;
    BoxCollider2D col;
    float halfWidth;
	// Use this for initialization
	void Start () {
        col = GetComponent<BoxCollider2D>();
        // Measured once in Start from the world bounds, so resizing the collider later does not
        // change the spawn range.
        halfWidth = col.bounds.size.x * .5f;

        StartCoroutine(Generate());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    IEnumerator Generate() {
        yield return new WaitForSeconds(Random.Range(1f, 2f));
        Instantiate(rubble, new Vector3(Random.Range(transform.position.x, transform.position.x + halfWidth), transform.position.y, transform.position.z), Quaternion.identity);
        // Each pass starts a new coroutine instead of looping; deactivating or destroying the
        // GameObject ends the chain.
        StartCoroutine(Generate());
    }
}
