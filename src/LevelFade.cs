/*
 * Fades an image from fully opaque to transparent over five seconds at scene start, then iTween's
 * oncomplete callback calls DestroySelf to remove this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFade : MonoBehaviour
{
    public Image blackFade;

    void Start()
    {
        blackFade.color = new Color32(255, 255, 255, 255);
        iTween.FadeTo(blackFade.gameObject, iTween.Hash("a", 0, "time", 5f, "oncomplete", "DestroySelf", "oncompletetarget", gameObject));
    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
