/*
 * A touch joystick shown under a finger. When enabled, it records the touch whose fingerId
 * Mobile_AxisInput.touchID names, centres its bounds on that point and starts a coroutine. The
 * coroutine follows the finger until it lifts, clamping it to the bounds. It slides the child knob
 * horizontally and writes -1, 0 or 1 into the static xAxis for other code to read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Mobile_AxisController : MonoBehaviour {

	float maximumLeft;
	float maximumRight;
	float maximumTop;
	float maximumBottom;
	public float startX;
	public float startY;
	RectTransform rt;
	GameObject child;
	public static float xAxis;
	public static float yAxis;
	public Vector3 finalPos;
	Camera cam;
	int axisTouchID;

	/// <summary>
	/// Zeroing the statics here stops a destroyed joystick from leaving a direction held.
	/// </summary>
	void OnDestroy() {
		xAxis = 0;
		yAxis = 0;
	}

	void Start () {
		cam = Camera.main;
		child = transform.GetChild(0).gameObject;

	}

	/// <summary>
	/// Runs each time the input enables this object; it follows the touch whose fingerId is
	/// Mobile_AxisInput.touchID, wherever that touch is in the list.
	/// </summary>
	void OnEnable () {
		rt = GetComponent<RectTransform>();
		axisTouchID = Mobile_AxisInput.touchID;
		startX = AxisTouch().position.x;
		startY = AxisTouch().position.y;
		// The horizontal limits sit 20 px inside the rect's edges, while the vertical limits use
		// the full half-height.
		maximumLeft = startX - rt.rect.width/2 + 20;
		maximumRight = startX + rt.rect.width/2 - 20;
		maximumTop = startY + rt.rect.height/2;
		maximumBottom = startY - rt.rect.height/2;

		StartCoroutine(Controls());
	}

	IEnumerator Controls() {
		Touch axisTouch = AxisTouch();
		// The loop ends once the tracked touch reports Ended; each pass waits about one frame at
		// the yield.
		while (axisTouch.phase != TouchPhase.Ended) {
			axisTouch = AxisTouch();
			if (axisTouch.phase == TouchPhase.Moved) {
				finalPos = axisTouch.position;
				if (finalPos.x >= maximumRight) {
					finalPos = new Vector3(maximumRight,finalPos.y,finalPos.z);
				}
				if (finalPos.x <= maximumLeft) {
					finalPos = new Vector3(maximumLeft,finalPos.y,finalPos.z);
				}
				if (finalPos.y <= maximumBottom) {
					finalPos = new Vector3(finalPos.x,maximumBottom,finalPos.z);
				}
				if (finalPos.y >= maximumTop) {
					finalPos = new Vector3(finalPos.x,maximumTop,finalPos.z);
				}
				// Only the knob's x follows the finger; its y and z stay fixed.
				child.transform.position = new Vector3(finalPos.x,child.transform.position.y,child.transform.position.z);
				xAxis = ReturnXAxis(finalPos.x);
			}
			yield return new WaitForSeconds(0f);
		}
	}

	Touch AxisTouch() {
		// Array.Find returns default(Touch) when no current touch has this fingerId.
		return System.Array.Find(Input.touches, t => t.fingerId == axisTouchID);
	}

	float ReturnYAxis(float value) {
		float result = 0;
		if (value == startY) {
			result = 0;
		}
		if (value == maximumBottom) {
			result = -1f;
		} else if (value == maximumTop) {
			result = 1f;
		}

		if (value > startY) {
			result = value/maximumRight;
		} else if (value < startY) {
			result = -value/maximumRight;
		}
		return result;
	}

	/// <summary>
	/// Within 20 px of startX the result is 0, and beyond that it is ±1. Example: startX 300 with a
	/// 200 px wide rect gives limits 220 and 380. Then x 310 gives 0, 330 gives 1 and the clamped
	/// 220 gives -1.
	/// </summary>
	float ReturnXAxis(float value) {
		float result = 0;
		if (value == startX) {
			result = 0;
		}
		if (value > startX + 20) {	
			result = 1;
		}
		if (value < startX - 20) {	
			result = -1;
		}

		if (value == maximumLeft) {
			result = -1f;
		} else if (value == maximumRight) {
			result = 1f;
		}
		return result;
	}
}
