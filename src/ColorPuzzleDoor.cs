/*
 * Slides the door toward yOffset above its start while cpc reports completion, and back otherwise.
 * Each physics step closes Time.deltaTime × 2 of the remaining gap, so it slows as it arrives.
 */
using UnityEngine;

public class ColorPuzzleDoor : MonoBehaviour {

    public ColorPuzzleCompleted cpc;
    public float yOffset;
    Vector3 finalPos, originalPos;

	// Use this for initialization
	void Start () {
        originalPos = transform.position;
        finalPos = originalPos + new Vector3(0, yOffset, 0);
	}

    void FixedUpdate()
    {
        if (cpc.completedPuzzle)
        {
            transform.position = Vector3.Lerp(transform.position, finalPos, Time.deltaTime * 2);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, originalPos, Time.deltaTime * 2);
        }
    }
}
