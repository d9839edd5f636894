/*
 * Moves the camera after the player and, when not following, keeps the player's x inside the view.
 * Update decides followPlayer each frame from the player's position against ChangeCameraSettings'
 * static bounds, unless a SetCameraFollow zone set heldByZone. FixedUpdate clears that flag. When
 * not following, it enables the edge collider and stops there. Otherwise it disables the collider,
 * eases the orthographic size toward oSize, and lerps y toward the player plus offsetY and x
 * toward the player.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Camera/CameraFollowPlayer")]
public class CameraFollowPlayer : MonoBehaviour {
    
	Camera camera;

	// Tacne karakteristike igraca
	public bool followPlayer;
	// Set by a SetCameraFollow zone the player stands in; cleared each physics step.
	[System.NonSerialized] public bool heldByZone;
	public GameObject Player;
	public float followSpeed;
	public static bool followPlayerStatic;

	private PlayerBehaviour pbh;
	private Animator pAnim;
	private Vector3 smoothDampVel = Vector3.zero;
	private float camOffsetYMnozilac = 1f;
	private float smoothDampVelF;

	private EdgeCollider2D eCol;
	private Rigidbody2D plyRB;

    // Use this for initialization
    void Start () {
		camera = GetComponent<Camera> ();
		pbh = Player.GetComponent<PlayerBehaviour> ();
        eCol = GetComponent<EdgeCollider2D>();
        plyRB = Player.GetComponent<Rigidbody2D>();

		// Scene index 4 starts with a shared camera y offset of 1.5.
		if (Application.loadedLevel == 4)
			ChangeCameraSettings.offsetY = 1.5f;

		if (followPlayer)
			followPlayerStatic = true;

		// When this pref reads 1, the camera starts at the checkpoint position stored in prefs,
		// pushed to z -10.
		if (PlayerPrefs.GetFloat ("NePustajIskakanjeVise") == 1f) {
			transform.position = CheckpointsGeneral.GetPositionFromPrefs () + new Vector3 (0, 0, -10);
		}
    }

    // Update is called once per frame
    void Update () {
        if (heldByZone) {
			// A SetCameraFollow zone the player stands in has set followPlayer.
		} else if (Player.transform.position.x < ChangeCameraSettings.xAxisStatic ||
			Player.transform.position.y < ChangeCameraSettings.yAxisStatic) {
			followPlayer = false;
		} else {
			followPlayer = true;
		}

		// Ako ne prati nuzno samo igraca kada na njega naleze (zbog odredjene oblasti koja treba da se pokrije, npr.)
		if (!followPlayer || !CameraFollowPlayer.followPlayerStatic) {

			// This is half the visible width, the orthographic size times the aspect ratio. For
			// example, size 3 on a 1920 by 1080 screen gives 3*1920/1080, about 5.33 units either
			// side of the camera.
			float camDist = Camera.main.orthographicSize * Screen.width/Screen.height;
			float minWidth = transform.position.x - camDist;
			float maxWidth = transform.position.x + camDist;
			float ClampedPlayerX = Mathf.Clamp (Player.transform.position.x, minWidth, maxWidth);
	
			Player.transform.position = new Vector3 (ClampedPlayerX, Player.transform.position.y, Player.transform.position.z);
	
			eCol.enabled = true;
		} else {
			eCol.enabled = false;
		}	
	}

	void FixedUpdate () {
		heldByZone = false;
		if (!this.followPlayer || !CameraFollowPlayer.followPlayerStatic) {
            this.eCol.enabled = true;
			return;
		}

		this.eCol.enabled = false;

        if (ChangeCameraSettings.oSize != 0f)
			camera.orthographicSize = Mathf.SmoothDamp (camera.orthographicSize, ChangeCameraSettings.oSize, ref smoothDampVelF, Time.deltaTime * ChangeCameraSettings.zSpeed);

        // A gravityScale of exactly 1 takes the normal path. Any other value takes the inverted
        // path, which follows y at a third of the speed.
        if (plyRB.gravityScale == 1f)
        {
			camOffsetYMnozilac = 1f;
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, Player.transform.position.y + ChangeCameraSettings.offsetY,
                transform.position.z), Time.deltaTime * followSpeed );
        }
        else
        {
			if (pbh.GroundedInverted())
            {
				// Set only once the player is grounded while inverted, and kept until gravityScale
				// is 1 again, so the offset is applied below the player.
				camOffsetYMnozilac = -1f;
            }
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, Player.transform.position.y + ChangeCameraSettings.offsetY * camOffsetYMnozilac,
				   transform.position.z), Time.deltaTime * followSpeed/3f);
        }

		// In the normal case x follows five times faster than y.
		transform.position = Vector3.Lerp(transform.position, new Vector3(Player.transform.position.x, transform.position.y,
                transform.position.z), Time.deltaTime * followSpeed * 5f);
    }
}
