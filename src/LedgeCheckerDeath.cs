/*
 * Watches a trigger for objects that carry DeathTouch and kills the player according to the
 * hazard's kind. Chaotic and blank hazards set the static death flags at once. Water first plays a
 * drowning animation and lowers gravity, then kills the player later through two chained
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class LedgeCheckerDeath : MonoBehaviour 
{
	
	public GameObject ply;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject != null)
		{
			// The checks run in order, so a hazard marked both chaotic and water counts only as
			// chaotic.
			if (col.GetComponent<DeathTouch>() != null)
			{
				if (col.GetComponent<DeathTouch>().chaotic == true)
				{
					PlayerBehaviour.dead = true;
					PlayerBehaviour.chaoticDeath = true;
				}
				else if (col.GetComponent<DeathTouch>().water == true)
				{
					StartCoroutine(SetWaterGravity());
					ply.GetComponent<Animator>().CrossFade("To Drowning", 0.15f);
				}
				else if (col.GetComponent<DeathTouch>().blankDeath == true)
				{
					PlayerBehaviour.dead = true;
				}
			}
		}
	}
	
		
	/// <summary>
	/// Gravity drops to 0.25 after 0.1 s, and WaterKillPlayer then waits another 1.5 s. Death is
	/// therefore flagged about 1.6 s after contact.
	/// </summary>
	IEnumerator SetWaterGravity()
	{
		yield return new WaitForSeconds(0.1f);
		ply.GetComponent<Rigidbody2D>().gravityScale = 0.25f;
		StartCoroutine(WaterKillPlayer());
	}
	
	IEnumerator WaterKillPlayer()
	{
		yield return new WaitForSeconds(1.5f);
		PlayerBehaviour.dead = true;
		PlayerBehaviour.drownDeath = true;
	}
}
