/*
 * Destroys its game object time seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class SelfDestruct : MonoBehaviour
{
    public float time;

    void Start()
    {
        StartCoroutine(Destruction());
    }

    IEnumerator Destruction()
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
