/*
 * Moves the camera after the player in the otherworld scenes. In ACT III it follows the player's
 * height; elsewhere it follows the player's x at a height set from outside through yPosition. If
 * the scene's intro flag isn't 1, cameraMove is false and the camera stays where the scene placed
 * it. The last position is kept statically so a reloaded scene resumes from it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Otherworld_Camera : MonoBehaviour {

	/// <summary>
	/// Static, so it outlives scene reloads within one run; it starts at the origin.
	/// </summary>
	static Vector3 lastKnownPosition;

	public static bool cameraMove;

	public float speed;

	public GameObject ply;

	bool otherworld3;

	public static float yPosition;

	Vector3 sdVel = Vector3.zero;
	void Start()
	{
		if(SceneManager.GetActiveScene().name == "ACT I - Otherworld" & PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1)
		{
			cameraMove = false;
		} 

		else if(SceneManager.GetActiveScene().name == "ACT II - Otherworld" & PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1)
		{
			cameraMove = false;
		} 

		else if (SceneManager.GetActiveScene().name == "ACT III - Otherworld" & PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1)
		{
			cameraMove = false;
		}

		else cameraMove = true;

		if(cameraMove)
		{
			transform.position = new Vector3(lastKnownPosition.x,lastKnownPosition.y,-10f);
		}

		if(SceneManager.GetActiveScene().name == "ACT III - Otherworld")
		{
			otherworld3 = true;

		}
		
		if(otherworld3 && cameraMove)
		{
			transform.position = new Vector3(transform.position.x,ply.transform.position.y,transform.position.z);
		}
		if(!otherworld3 && cameraMove)
		{
			transform.position = new Vector3(ply.transform.position.x, yPosition,transform.position.z);
		}
	}

	void FixedUpdate () 
	{
		if(!otherworld3 && cameraMove)
		{
			// The smooth time is Time.deltaTime times speed, so with a 0.02 s step and speed 10
			// the camera trails by about 0.2 s.
			transform.position = Vector3.SmoothDamp(transform.position, new Vector3(ply.transform.position.x, yPosition, transform.position.z), ref sdVel, Time.deltaTime * speed);
		}

		if(otherworld3 && cameraMove)
		{	
			// The target here is 2 units above the player, while Start snaps to the player's exact
			// height.
			transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x,ply.transform.position.y + 2, transform.position.z), ref sdVel, Time.deltaTime * speed);
		}
		lastKnownPosition = transform.position;
	}

}
