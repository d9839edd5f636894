/*
 * Keeps the camera chasing the crow sideways while the shared static followCrow flag is set, and
 * keeps player following switched off meanwhile; CrowMovement clears the flag to end the chase.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Camera/CameraFollowCrow")]
public class CameraFollowCrow : MonoBehaviour {

	public static bool followCrow;

	public CameraFollowPlayer followPlayer;
	public FadeToHouse fadeHouse;
	public GameObject Crow;
	float followSpeed;

	// Use this for initialization
	void Start ()
	{
		transform.position = new Vector3(Crow.transform.position.x ,Crow.transform.position.y, -10);
		followPlayer = GetComponent<CameraFollowPlayer>();
		fadeHouse = GetComponent<FadeToHouse>();
		followSpeed = 3;
		followCrow = true;
	}	
	
	void Update ()
	{
		if(!followCrow) return;
		followPlayer.followPlayer = false;
		// Only x moves toward the crow, by deltaTime times 3 of the gap, so at 60 fps about 5% of
		// the gap closes each frame.
		transform.position = Vector3.Lerp(transform.position,new Vector3(Crow.transform.position.x,transform.position.y, transform.position.z) , Time.deltaTime * followSpeed);

	}
}
