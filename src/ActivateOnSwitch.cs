/*
 * Each frame, the single tweener and rotator are switched on or off to match swa.activated. The
 * rotator array is only ever switched on, once, the first time the lever reads activated.
 */
using UnityEngine;

public class ActivateOnSwitch : MonoBehaviour {

	[Header("Dodaj skripte koje se aktiviraju")]
	public PlatformTweener platformTween;
	public ConstantlyRotate rotate;
	public SwitchActivator swa;
	public ConstantlyRotate[] rotateArray;

	private bool arrayOnce;

	// Update is called once per frame
	void Update () {
		if (platformTween != null) {
			if (swa.activated)
				platformTween.enabled = true;
			else
				platformTween.enabled = false;
		}

		if (rotate != null) {
			if (swa.activated)
				rotate.enabled = true;
			else
				rotate.enabled = false;
		}

		if (rotateArray != null) {
			// arrayOnce latches after the first activation, so turning the lever off later leaves
			// the array rotating.
			if (swa.activated && !arrayOnce) {
				foreach (ConstantlyRotate cRot in rotateArray)
					cRot.enabled = true;

				arrayOnce = true;
			}
		}
	}
}
