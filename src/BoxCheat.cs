/*
 * While a box rests it nudges its collider, and it parents itself to whatever it collides with so
 * it moves along with that object. On water it waits 0.8 s, bursts 200 particles, fades its sprite
 * toward transparent and is destroyed 2.2 s later.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Environment/BoxCheat")]
public class BoxCheat : MonoBehaviour {
	Rigidbody2D rb;
	Collider2D boxCol;
	bool startFading;
	public ParticleSystem waterDeath;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody2D>();
        boxCol = GetComponent<Collider2D>();
	}
	
	// Update is called once per frame
	void Update () {
        if (rb != null && rb.velocity == Vector2.zero)
        {
			// Shifting the offset out and straight back leaves the collider where it was; this
			// runs only while the box's velocity is exactly zero.
			boxCol.offset += new Vector2 (0.1f, 0f);
			boxCol.offset -= new Vector2 (0.1f, 0f);
		}

        if (startFading)
			GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * 10f);
	}

	void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "water")
        {
            StartCoroutine(DieBox());
        }
	}

	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject != null) { 
			transform.SetParent (col.gameObject.transform); 
		} 
	}
	
	void OnCollisionExit2D(Collision2D col) { 
		
		// Any collision ending clears the parent, whichever object it was attached to.
		transform.SetParent (null); 
	}

    IEnumerator DieBox()
    {
        yield return new WaitForSeconds(0.8f);
        waterDeath.Emit(200);
        startFading = true;
        StartCoroutine(DestroyBox());
    }

    IEnumerator DestroyBox()
    {
        yield return new WaitForSeconds(2.2f);
        Destroy(gameObject);
    }
}
