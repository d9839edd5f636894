/*
 * When the player enters this trigger, hands yPos to Otherworld_Camera as its fixed height, unless
 * the camera already sits exactly at that height.
 */
using UnityEngine;

public class Otherworld_ChangeCamera : MonoBehaviour {

	public float yPos;
	public float time;
	Camera cam;
	float newHeight;
	GameObject ply;

	void Start()
	{
		cam = Camera.main;	
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{	
			if(ply == null)
			{
				ply = col.gameObject;
			}

			if(Camera.main.transform.position.y != yPos)
			{
				newHeight = yPos;
				Otherworld_Camera.yPosition = newHeight;

				print("Ako se uzjebe kamera u otherworld moze biti zbog ovog komentara");
			}
		}
	}
}
