/*
 * Moves a background crow sideways at a random speed of 1 to 2.2 units per second, gives it a
 * random uniform size, and destroys it 45 seconds after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundCrowBehavior : MonoBehaviour
{

    private float speed;
    private float randomSize;

    void Start()
    {
        speed = Random.Range(1f, 2.2f);
        // Die runs as a coroutine, so the 45-second timer runs alongside Update and needs no
        // per-frame bookkeeping.
        StartCoroutine(Die());
        randomSize = Random.Range(0.06277751f, 0.11f);
        randomSize = Random.Range(0.06277751f, 0.11f);
        transform.localScale = new Vector3(randomSize, randomSize, 0);
    }

    void Update()
    {
        if (transform.rotation.y == 179)
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed);
        }
        else
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed);
        }
    }

    IEnumerator Die()
    {
        yield return new WaitForSeconds(45f);
        Destroy(gameObject);
    }
}
