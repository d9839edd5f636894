/*
 * Drives the camera after separate delays: resizing its orthographic size, and moving it first to
 * one position and then to a second. Start launches three coroutines, each of which waits for its
 * delay and then sets a flag. FixedUpdate applies the flagged moves each physics step.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/ACT I/Interphase/Camera/FadeToHouse")]
public class FadeToHouse : MonoBehaviour 
{

	public float sizeToFadeTo;
	public float sizeLerpSpeed;
	public float sizeLerpDelay;
	public bool Lerp;
	public bool inverseLerp;
	private Camera cam;


	public bool lerpPosition;
	public Vector3 posToLerpTo;
	public float posLerpDelay;
	public float posLerpSpeed;
	private bool shouldReallyLerpPos;
	private bool shouldReallyLerpSize;

	public bool lerpSecondPosition;
	public Vector3 secondPosToLerpTo;
	public float secondPosLerpDelay;
	public float secondPosLerpSpeed;
	private bool shouldReallyLerpSecondPos;

	private Vector3 vectorVelocity = Vector3.zero;
	private float velocity = 0.0f;
	// Use this for initialization
	void Start () 
	{
		// If both modes are ticked, Lerp wins, so only one size mode runs.
		if(Lerp && inverseLerp)
		{
			inverseLerp = false;
			Lerp = true;
		}
		cam = GetComponent<Camera>();
		StartCoroutine(DelayPosLerp());
		StartCoroutine(DelaySizeLerp());
		StartCoroutine(DelaySecondPosLerp());
	}



	IEnumerator DelayPosLerp()
	{
		yield return new WaitForSeconds(posLerpDelay);
		if(lerpPosition)
		{
			shouldReallyLerpPos = true;
		}
	}
	IEnumerator DelaySecondPosLerp()
	{
		yield return new WaitForSeconds(secondPosLerpDelay);
		// If secondPosLerpDelay is shorter than posLerpDelay, this clears lerpPosition first and
		// the first move never starts.
		lerpPosition = false;
		if(lerpSecondPosition)
		{
			// The first move stops only when a second target is enabled; otherwise it keeps
			// damping toward posToLerpTo.
			shouldReallyLerpPos = false;
			shouldReallyLerpSecondPos = true;
		}
	}
	IEnumerator DelaySizeLerp()
	{
		yield return new WaitForSeconds(sizeLerpDelay);
		shouldReallyLerpSize = true;
		// The canvases are rescaled even when neither size mode is ticked.
		CanvasesController.ScaleCurrentCanvas(sizeToFadeTo, sizeLerpSpeed);
	}

	void FixedUpdate ()
	{
		if(shouldReallyLerpSize)
		{
		if(Lerp)
			cam.orthographicSize = Mathf.SmoothDamp(cam.orthographicSize, sizeToFadeTo, ref velocity, Time.deltaTime * sizeLerpSpeed);
		else if(inverseLerp)
			{
				// Here speed works the other way: a larger value closes the gap faster.
				cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, sizeToFadeTo, Time.deltaTime * sizeLerpSpeed);
			}
		}
		if(shouldReallyLerpPos)
			transform.position = Vector3.SmoothDamp(transform.position, posToLerpTo, ref vectorVelocity, Time.deltaTime * posLerpSpeed);
		if(shouldReallyLerpSecondPos)
			transform.position = Vector3.SmoothDamp(transform.position, secondPosToLerpTo, ref vectorVelocity, Time.deltaTime * secondPosLerpSpeed);
	}
}
