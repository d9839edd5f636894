using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Pulses vignette intensity toward three times its start value while beatDown is set, then eases
/// back.
/// </summary>
public class VignetteBeat : MonoBehaviour {
	private static bool beatUp;
	private static bool beatDown;
	private static int counter;
	private static int maxTimes = 30;

	private VignetteAndChromaticAberration vignette;
	private float targetVignetting;
	private float startVignetting;
	private static float beatSpeedIn = 5f;
	private static float beatSpeedOut = 5f;

	// Use this for initialization
	void Start () {
		// Resets the shared counter each time an instance starts, since it is static.
		counter = 0;

		vignette = this.GetComponent<VignetteAndChromaticAberration>();
		startVignetting = vignette.intensity;
	}
	
	// Update is called once per frame
	void Update () {
		// Each half of the beat lasts maxTimes frames: beatDown toward three times the start, then beatUp back.
		if (++counter >= maxTimes) {
			counter = 0;
			beatUp = beatDown;
			beatDown = !beatUp;
		}
		if (beatDown) {
			vignette.intensity = Mathf.Lerp (vignette.intensity, startVignetting * 3, Time.deltaTime * beatSpeedIn);
		} else {
			vignette.intensity = Mathf.Lerp(vignette.intensity, startVignetting, Time.deltaTime * beatSpeedOut);
		}
	}
}
