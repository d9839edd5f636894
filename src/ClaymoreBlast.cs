using UnityEngine;
using System.Collections;

/// <summary>
/// The blast held by a claymore or a bomb (its child, or the claymore itself in the claymore puzzle).
/// Explode kills the player within reach as a chaotic death, as DeathTouch does, and the blast is gone
/// once its effect has played, so a bomb then sees no child left and a claymore, spent, no longer listens.
/// </summary>
public class ClaymoreBlast : MonoBehaviour {

	public float blastRadius = 2f;
	public float effectTime = 1f;
	bool exploded;

	public void Explode()
	{
		if (exploded)
			return;
		exploded = true;
		if (GetComponent<ParticleSystem>() != null)
			GetComponent<ParticleSystem>().Play();
		if (GetComponent<AudioSource>() != null)
			GetComponent<AudioSource>().Play();

		GameObject player = GameObject.Find("Player");
		if (player != null && Vector2.Distance(player.transform.position, transform.position) <= blastRadius)
		{
			PlayerBehaviour.dead = true;
			PlayerBehaviour.chaoticDeath = true;
		}
		StartCoroutine(RemoveBlast());
	}

	IEnumerator RemoveBlast()
	{
		yield return new WaitForSeconds(effectTime);
		Claymore claymore = GetComponentInParent<Claymore>();
		if (claymore != null)
			Destroy(claymore);
		Destroy(gameObject);
	}
}
