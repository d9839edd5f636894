using UnityEngine;

public class SetCameraFollow : MonoBehaviour {
    public bool follow;
    public Camera cam;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Set every frame the player stays inside; heldByZone keeps CameraFollowPlayer from setting it back while here.
    /// </summary>
    void OnTriggerStay2D(Collider2D col) {
		if (col.gameObject.tag == "Player") {
            cam.GetComponent<CameraFollowPlayer>().followPlayer = follow;
            cam.GetComponent<CameraFollowPlayer>().heldByZone = true;
		}
	}

}
