using UnityEngine;
using System.Collections;

public class FallingRockGenerator : MonoBehaviour {
    public float minDelay;
    public float maxDelay;
    public GameObject rock;
	// Use this for initialization
	void OnEnable () {
        StartCoroutine(SpawnRock());	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Each call waits and then starts the next one, so rocks keep spawning while the object is
    /// active. Disabling the object stops the chain, and OnEnable starts a new one.
    /// </summary>
    IEnumerator SpawnRock() {
        yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
        Instantiate(rock, transform.position, Quaternion.identity);
        StartCoroutine(SpawnRock());



    }
}
