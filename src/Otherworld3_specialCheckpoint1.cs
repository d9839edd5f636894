/*
 * Activates object g when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class Otherworld3_specialCheckpoint1 : MonoBehaviour {
    public GameObject g;
    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player") {
            g.SetActive(true);
        }
    }
	
}
