/*
 * Each unpaused frame, moves a random point of the LineRenderer, index 1 to 8, to x equal to its
 * index and a random y within ±5.5.
 */
using UnityEngine;

public class ProceduralLightning : MonoBehaviour
{
	LineRenderer lineRenderer;
	public bool enabled;
	int whichOne;
	float yDistance;

	void Start()
	{
		lineRenderer = GetComponent<LineRenderer> ();
	}

	void Update()
	{
		if (PauseGame.paused) {
			return;
		}
		whichOne = Random.Range (1, 9);
		yDistance = Random.Range (-5.5f, 5.5f);
		if (enabled) {
			lineRenderer.enabled = true;
			lineRenderer.SetPosition (whichOne, new Vector3 (whichOne, yDistance, 0));
		} else {
			lineRenderer.enabled = false;
		}
	}
}
