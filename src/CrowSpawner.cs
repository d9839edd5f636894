/*
 * Spawns a crow every 5 to 10 seconds at a random vertical offset of -1 to 1.1 units from this
 * spot, and each run schedules the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrowSpawner : MonoBehaviour
{
    public float side;

    public GameObject crowPrefab;

    void Start()
    {
        StartCoroutine(SpawnCrow());
    }

    void Update()
    {

    }

    IEnumerator SpawnCrow()
    {
        yield return new WaitForSeconds(Random.Range(5f, 10f));

        // When side is 1 the crow spawns unrotated; any other value turns it 179 degrees about y.
        if(side == 1)
        {
            Instantiate(crowPrefab, transform.position + new Vector3(0, Random.Range(-1f, 1.1f), 0), Quaternion.identity);
        }
        else
        {
            Instantiate(crowPrefab, transform.position + new Vector3(0, Random.Range(-1f, 1.1f), 0), Quaternion.Euler(new Vector3(0, 179, 0)));
        }
        StartCoroutine(SpawnCrow());

    }
}
