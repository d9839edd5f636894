using UnityEngine;

/// <summary>
/// Shakes the object it sits on from StartEarthquake until the caller sets shake to 0, then puts it
/// back where it stood.
/// </summary>
public class EarthquakeScript : MonoBehaviour {

	public float shake;
	public float shakeAmount = 0.1f;
	Vector3 originalPosition;
	bool shaking;

	public void StartEarthquake()
	{
		if (!shaking)
			originalPosition = transform.localPosition;
		shaking = true;
		shake = shakeAmount;
	}

	void Update()
	{
		if (shake > 0)
		{
			transform.localPosition = originalPosition + Random.insideUnitSphere * shake;
		}
		else if (shaking)
		{
			transform.localPosition = originalPosition;
			shaking = false;
		}
	}
}
