/*
 * Left-side touch area that opens the joystick. On press it stores the chosen touch's fingerId in
 * the static touchID and activates the controller, whose OnEnable reads that id. On release it
 * zeroes the axes and hides the controller.
 */
using UnityEngine;

public class Mobile_AxisInput : UI_ButtonClick {
	
	public GameObject controller;
	Mobile_AxisController mac;
	RectTransform controllerRect;
	GameObject controllerChild;
	Vector3 startPosition;
	public static int touchID;

	void Start () {
		mac = controller.GetComponent<Mobile_AxisController>();
		controllerRect = controller.GetComponent<RectTransform>();
		controllerChild = controller.transform.GetChild(0).gameObject;
	}
	
	public void PressedHalfTheScreen() {
		RectTransform rt = GetComponent<RectTransform>();
		// The last touch whose screen x is under this rect's width wins. If none qualifies,
		// startPosition and touchID keep their previous values.
		foreach (Touch touch in Input.touches) {
			if (touch.position.x < rt.rect.width) {
				startPosition = touch.position;
				touchID = touch.fingerId;
			}
		}
		// touchID must already be set here, because activating the controller runs its OnEnable,
		// which looks that id up.
		controller.SetActive(true);
		controllerRect.transform.position = startPosition;
	}

	public void ReleasedHalfTheScreen() {
		Mobile_AxisController.xAxis = 0;
		Mobile_AxisController.yAxis = 0;
		mac.finalPos = new Vector3(mac.startX,mac.startY);
		controller.SetActive(false);
	}

}
