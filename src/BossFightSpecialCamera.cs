using UnityEngine;

/// <summary>
/// A trigger that either moves the camera to whereToMove or hands it back to player follow.
/// </summary>
public class BossFightSpecialCamera : MonoBehaviour {

	public bool start;
	GameObject cam;
	public Transform whereToMove;
	//for smooth movement
	public float time;
	public float ortographicSize;


	void Start () {
		cam = Camera.main.gameObject;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// With start set the camera pans; otherwise following resumes and canvas 2 is shown.
		if (col.gameObject.tag == "Player"){
			if (start) {
				//start camera iTween
				CameraFollowPlayer.followPlayerStatic = false;
                iTween.MoveTo(cam, iTween.Hash("position", whereToMove, "time", time, "easetype", iTween.EaseType.easeInOutQuad));
			} else {
				CameraFollowPlayer.followPlayerStatic = true;
				CanvasesController.SetCanvas (2);
			}
		}
	}

	/// <summary>
	/// Not called by any script; ortographicSize is stored but never applied here.
	/// </summary>
	void SetValue(float value)
	{
		//set orhographic size of the camera
		cam.GetComponent<Camera> ().orthographicSize = value;
	}


}
