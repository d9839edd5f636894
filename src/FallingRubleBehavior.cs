/*
 * Moves a piece of rubble down 0.03 units each physics step while its sprite fades toward
 * transparent white, and destroys it 3 seconds after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FallingRubleBehavior")]
public class FallingRubleBehavior : MonoBehaviour {

    float randomRotateSpeed;
    SpriteRenderer spr;
	// Use this for initialization
	void Start () {
        randomRotateSpeed = Random.Range(0, 3);
        randomRotateSpeed = Random.Range(0, 3);
        spr = GetComponent<SpriteRenderer>();

        StartCoroutine(Destroy());
	}
	
	// Update is called once per frame
	void FixedUpdate () {
        transform.Translate(new Vector3(0, -.03f, 0));
        // Lerping from the current color makes the fade exponential. With the default 0.02 s fixed
        // step the factor is 0.04, so alpha keeps 96% per step and is about 0.002 when the object
        // is destroyed.
        spr.color = Color.Lerp(spr.color, new Color(1, 1, 1, 0), Time.deltaTime*2);
	}

    IEnumerator Destroy() {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
