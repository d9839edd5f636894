/*
 * Calls Reset on the assigned elevator whenever an object tagged Player enters this trigger.
 */
using UnityEngine;

public class ResetWoodenElevator : MonoBehaviour
{
	public WoodenElevatorUpdated weu;

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			weu.Reset ();
		}
	}
}
