/*
 * A trigger zone that, when Player or Balloon enters, rewrites camera settings kept in static
 * fields that CameraFollowPlayer reads. It tweens offsetY toward yOffset and tweens the main
 * camera's orthographic size toward size while rescaling the current background. It also sets the
 * player x and y bounds. Each change runs only if its flag is on, and the tweens report back
 * through SetOffset and SetOrtoCamSize.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Camera/CameraChangeSettings")]
public class ChangeCameraSettings : MonoBehaviour {
    Camera camera;

    [Header("Na kojoj visini da bude igrac u odnosu na pogled kamere")]
	public bool changeOffset;
    public float yOffset;

    [Header("Ortographic size - default je 3")]
	public bool changeSize;
    public float size;
    public float zoomSpeed;

    [Header("Granice - Minimalne granice X i Y ose od kojih kamera nece dalje ici")]
    [Header("Ovo X i Y je PLAYEROVO X i Y!!!")]
	public bool changeBoundariesX;
    public float xAxis;
    
	public bool changeBoundariesY;
    public float yAxis;


	// Staticne varijable
	public static float offsetY;
	public static float oSize;
	public static float zSpeed;
	public static float xAxisStatic;
	public static float yAxisStatic;

	// Use this for initialization
	void Start () {
        camera = Camera.main;
    }

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "Balloon") {
			if (changeOffset) {
				// The tween starts from the current shared offset, so entering a second zone
				// mid-tween continues from wherever the first left it.
				iTween.ValueTo (camera.gameObject, iTween.Hash (
					"from", offsetY, "to", yOffset, "speed", 1.5f, "onupdate", "SetOffset", "onupdatetarget", gameObject, 
					"easetype", iTween.EaseType.easeInOutQuad));
			}

			if (changeSize) {
				// The background rescale starts first, with the same target size and speed, so it
				// grows alongside the zoom.
				CanvasesController.ScaleCurrentCanvas (size, zoomSpeed);
				iTween.ValueTo (camera.gameObject, iTween.Hash (
					"from", camera.orthographicSize, "to", size, "speed", zoomSpeed, "onupdate", "SetOrtoCamSize", 
					"onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
			}

            // These become the minimum player x and y below which CameraFollowPlayer stops
            // following.
            if (changeBoundariesX)
				xAxisStatic = xAxis;

            if (changeBoundariesY)
				yAxisStatic = yAxis;
		}
	}

	// onupdate call
	public void SetOrtoCamSize(float value)
	{
		camera.orthographicSize = value;
	}

	// onupdate call
	public void SetOffset(float value)
	{
		offsetY = value;
	}
}
