/*
 * Removes its object twice time seconds after being enabled. Unless justDestroy is set, it first
 * tweens the object's color to transparent over 0.9 seconds.
 */
using UnityEngine;
using System.Collections;

public class FadeOutAfterTime : MonoBehaviour
{
    public float time;
    public bool justDestroy;

    void OnEnable()
    {
        StartCoroutine(Fader());
    }

    IEnumerator Fader()
    {
        yield return new WaitForSeconds(time);
        if(!justDestroy)
        {
            iTween.ColorTo(gameObject, new Color32(255, 255, 255, 0), 0.9f);
        }
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
