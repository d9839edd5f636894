/*
 * Has Start, Update and a 2D trigger handler, all with empty bodies, so entering its trigger
 * changes nothing.
 */
using UnityEngine;

public class SecretRoomDiscovery : MonoBehaviour {

	bool once;

	void Start () {
	
	}
	

	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
	}
}
