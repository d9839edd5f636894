/*
 * Switches CanvasesController to this trigger's canvas index when the player enters.
 */
using UnityEngine;

public class SetCanvas : MonoBehaviour {

	public int canvasIndex;

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			CanvasesController.SetCanvas(canvasIndex);
		}
	}
}
