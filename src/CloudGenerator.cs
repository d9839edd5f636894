/*
 * Spawns a random cloud prefab at this position every 10 to 15 seconds, and each run starts the
 * next one; an empty clouds array makes the indexing throw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{

    public GameObject[] clouds;

    void Start()
    {
        StartCoroutine(GenerateCloud());
    }

    void Update()
    {

    }

    IEnumerator GenerateCloud()
    {
        yield return new WaitForSeconds(Random.Range(10f, 15f));

        Instantiate(clouds[Random.Range(0, clouds.Length)], transform.position, Quaternion.identity);

        StartCoroutine(GenerateCloud());
        
    }
}
