/*
 * When a Box-tagged collider enters, detonates each child that has ClaymoreBlast, pausing 0.02 s
 * before each child in order.
 */
using UnityEngine;
using System.Collections;

public class Mobile_otherworld2ClaymorPuzzle : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Box")
        {
            StartCoroutine(Destroy());
        }
    }

    IEnumerator Destroy()
    {
        foreach(Transform childNode in transform)
        {
            // The pause comes before each check, so children without ClaymoreBlast still add
            // delay.
            yield return new WaitForSeconds(0.02f);
            if (childNode.GetComponent<ClaymoreBlast>() != null)
            {
                childNode.GetComponent<ClaymoreBlast>().Explode();
            }
        }
    }
}
