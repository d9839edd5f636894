using UnityEngine;

//Zbog staticnog, pozivati canvas samo kroz funkcije! Ne direktno menjati listu van scripta!

public class CanvasesController : MonoBehaviour {

	[Tooltip("Dodaj REDOM pozadine koje ce se koristiti.")]
	public GameObject[] canvases;
	public static int currentCanvas;
	public static GameObject[] staticCanvases = null;
	private static GameObject thisObject;
	private static Vector3[] baseScales;

	private Vector3 smoothDampVelocity = Vector3.zero;

	// Use this for initialization
	void Start () {
		// Statics let other scripts reach the backgrounds without a reference; only one controller
		// may live in a scene.
		thisObject = gameObject;
		staticCanvases = canvases;
		// Each background's own scale, the one it has at camera size 3, which every rescale is measured against.
		baseScales = System.Array.ConvertAll (canvases, c => c.transform.localScale);

		// Only the first background starts active.
		for (int i = 1; i < staticCanvases.Length; i++) {
			staticCanvases [i].SetActive (false);
		}

		// Matches the first background to the starting camera size at a fast speed.
		ScaleCurrentCanvas (Camera.main.orthographicSize, 30f);
	}
	
	// Update is called once per frame
	void Update () {
	}

	//Funkcija za skaliranje trenutnog canvasa.
	public static void ScaleCurrentCanvas(float newCameraSize, float zoomSpeed) {
		// Scales against the canvas's base scale, so repeated calls do not compound.
		Vector3 baseScale = baseScales [currentCanvas];
		Vector3 finalScale;

		// Sizes of at least 3 scale against 3; smaller ones against 2.06. E.g. size 6 doubles the
		// scale, and 1.03 halves it.
		if (newCameraSize >= 3f)
			finalScale = baseScale * (newCameraSize/3f);
		else
			finalScale = baseScale * (newCameraSize/2.06f);

		iTween.ScaleTo (staticCanvases[currentCanvas], iTween.Hash("scale", finalScale, "speed", zoomSpeed, "easetype", iTween.EaseType.easeInOutQuad));
	}

	public static void ScaleCurrentCanvas(float newCameraSize, float zoomSpeed, iTween.EaseType easingtype) {
		Vector3 baseScale = baseScales [currentCanvas];
		Vector3 finalScale;

		if (newCameraSize >= 3f)
			finalScale = baseScale * (newCameraSize/3f);
		else
			finalScale = baseScale * (newCameraSize/2.06f);

		iTween.ScaleTo (staticCanvases[currentCanvas], iTween.Hash("scale", finalScale, "speed", zoomSpeed, "easetype", easingtype));
	}

	//Funkcija za prelaz na naredni canvas niza. Deaktivira trenutni (izlaz) nakon sto se ugasi efekat.
	public static void NextCanvas() {
		// At the last background the index stays put, and that background stays shown.
		int switchFrom = currentCanvas;

		if (currentCanvas != staticCanvases.Length - 1)
			currentCanvas++;

		staticCanvases [currentCanvas].SetActive (true);
		HardScaleCanvas (currentCanvas);
		// Fades the old background out over 2 s, then disables it through DisableCanvas on the
		// controller object.
		if (switchFrom != currentCanvas)
			iTween.ColorTo (staticCanvases [switchFrom], iTween.Hash ("a", 0f, "time", 2f, "oncomplete", "DisableCanvas", 
			"oncompleteparams", switchFrom, "oncompletetarget", thisObject, "easetype", iTween.EaseType.easeInOutQuad));
	}

	//Funkcija za skaliranje canvasa kada se aktivira.
	public static void HardScaleCanvas(int index) {
        Vector3 baseScale = baseScales[index];

        // The base scale is multiplied by size/3, so size 3 gives it and 4.5 grows it by 1.5.
        staticCanvases[index].transform.localScale = baseScale * (Camera.main.orthographicSize / 3f);
    }

	//Funkcija mogucnost prelaza nazad na poslednji deaktivirani canvas. Dakle, cilj je ulazak na pozadinu ukoliko
	//"playeru ostane vremena do kraja animacije".
	public static void PreviousCanvas() {
		// No lower bound: calling this at index 0 gives -1 and throws.
		currentCanvas--;

		int dissolveCanvas = currentCanvas + 1;
		staticCanvases [currentCanvas].SetActive (true);
		// Fades the earlier background back in, then disables the one that was in front.
		iTween.ColorTo (staticCanvases [currentCanvas], iTween.Hash ("a", 1f, "time", 2f, "oncomplete", "DisableCanvas", 
			"oncompleteparams", dissolveCanvas, "oncompletetarget", thisObject, "easetype", iTween.EaseType.easeInOutQuad));
	}

	//Funkcija koja se poziva kod novih nivoa.
	public static void SetCanvas (int canvasIndex) {
		// Deactivates all others first, then activates and scales the chosen one.
		currentCanvas = canvasIndex;

		for (int i = 0; i < staticCanvases.Length; i++) {
			if (i != canvasIndex)
				staticCanvases [i].SetActive (false);
		}

		staticCanvases [canvasIndex].SetActive (true);
		HardScaleCanvas (currentCanvas);
	}

	//Pomocna funkcija za deaktivaciju nakon sto se ugasi animacija (koja se inace poziva u drugim funkcijama).
	public static void DisableCanvas (int canvasIndex) {
		staticCanvases [canvasIndex].SetActive (false);
	}
}
