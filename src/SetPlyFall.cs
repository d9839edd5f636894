/*
 * Once the player enters, this turns off their gravity and holds their velocity at (0, -3.2) each
 * physics step, for a steady fall, until the static stop flag is set.
 */
using UnityEngine;

public class SetPlyFall : MonoBehaviour {

	Rigidbody2D plyRB;
	bool triggered;
	public static bool stop;
	float speed;
	bool move;

	void Update () 
	{
		if (triggered == true && stop == false)
		{
			move = true;
		}
		else if (triggered == true && stop == true)
		{
			// After stop is set the velocity is no longer forced, but gravityScale stays at 0.
			move = false;
		}
	}

	void FixedUpdate ()
	{
		if (move)
		{
			plyRB.velocity = new Vector2(0f, -3.2f);
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Player")
		{
			plyRB = col.gameObject.GetComponent<Rigidbody2D> ();
			plyRB.gravityScale = 0f;
			col.gameObject.GetComponent<Animator> ().SetBool ("epicFall", true);
			triggered = true;
		}
	}
}
