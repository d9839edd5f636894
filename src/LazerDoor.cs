/*
 * Slides toward yOffset above its start while fll's finalLaser renderer is enabled and returns
 * when it is not, closing a fixed fraction of the gap each physics step.
 */
using UnityEngine;

public class LazerDoor : MonoBehaviour {

    public FinalLaserLit fll;
    public float yOffset;
    Vector3 finalPos, originalPos;

    // Use this for initialization
    void Start()
    {
        originalPos = transform.position;
        finalPos = originalPos + new Vector3(0, yOffset, 0);
    }

    void FixedUpdate()
    {
        if (fll.finalLaser.enabled)
        {
            transform.position = Vector3.Lerp(transform.position, finalPos, Time.deltaTime * 2);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, originalPos, Time.deltaTime * 2);
        }
    }
}
