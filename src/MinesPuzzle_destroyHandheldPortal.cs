/*
 * When a collider tagged FallingRock enters this trigger, the linked pickable object is first
 * marked not to respawn and then killed.
 */
using UnityEngine;

public class MinesPuzzle_destroyHandheldPortal : MonoBehaviour {

	public GameObject destroyPortal;
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "FallingRock")
		{
			destroyPortal.GetComponent<PickableObject>().dontRespawn = true;
			destroyPortal.GetComponent<PickableObject>().Die();
		}
	}
}
