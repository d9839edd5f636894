/*
 * Sends the crow along the "FireFlyPath" path over 30 seconds at constant speed and runs a
 * two-stage camera move when it meets the main camera. On contact the camera zooms out to size
 * 6.06 toward whereCamera1, and the tween's completion calls Second, which zooms in to 2.06 toward
 * whereCamera2. Second also ends the crow chase, and the canvases are scaled to match each zoom.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/CrowMovement")]
public class CrowMovement : MonoBehaviour 
{
	Camera cam;
	public Transform whereCamera1;
	public Transform whereCamera2;
	// Use this for initialization
	void Start () 
	{
		// Holds the wall fade off until CameraFadeIn sees the zoom drop to size 3 or less.
		FadeWall.shouldFade=false;
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("FireFlyPath"),"time",30,"easetype",iTween.EaseType.linear));
		cam = Camera.main;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag== "MainCamera")
		{
			// The tween is speed-based, so its length depends on the gap to 6.06; its oncomplete
			// callback chains into Second on this object.
			iTween.ValueTo(cam.gameObject,iTween.Hash("name", "PrviTvin","from", cam.orthographicSize, "to" ,6.06f, "speed", 1f ,"easetype", iTween.EaseType.easeInOutQuad ,"oncomplete", "Second", "oncompletetarget", gameObject, "onupdate", "CameraFadeOut", "onupdatetarget", gameObject));
			iTween.MoveTo(cam.gameObject, iTween.Hash("name","PrvaPozicija","position", whereCamera1.position, "speed", 1.5f, "easetype", iTween.EaseType.easeInOutQuad));
			CanvasesController.ScaleCurrentCanvas(6.06f, 1 ,iTween.EaseType.easeInOutQuad);
		}

		if(col.gameObject.tag== "Finish")
		{
		}
	}

	void Second()
	{
		iTween.ValueTo(cam.gameObject,iTween.Hash("from", cam.orthographicSize, "to" ,2.06f, "speed", 1f ,"easetype", iTween.EaseType.easeInOutQuad, "onupdate", "CameraFadeIn", "onupdatetarget", gameObject));
		iTween.MoveTo(cam.gameObject, iTween.Hash("position", whereCamera2.position, "speed", 1.5f, "easetype", iTween.EaseType.easeInOutQuad));
		CanvasesController.ScaleCurrentCanvas(2.06f, 1 ,iTween.EaseType.easeInOutQuad);
		// Hands the camera back from CameraFollowCrow once the zoom-in starts.
		CameraFollowCrow.followCrow = false;
	}

	void CameraFadeOut(float value)
	{
		cam.orthographicSize = value;
	}

	void CameraFadeIn ( float value)
	{
		cam.orthographicSize = value;
		
		// Because this runs on each tween update, the flag trips during the zoom toward 2.06, not
		// only at its end.
		if(cam.orthographicSize <= 3)
		{
			FadeWall.shouldFade=true;
		}
	}
}
