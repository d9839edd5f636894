/*
 * Launches a debris piece with random impulses and a random starting angle, then spins it until
 * its first collision. Its sprite fades out after five seconds, and the piece is destroyed at
 * seven seconds. Pieces tagged "rockGib" get one extra, wider random push. A piece that hits an
 * object tagged "RockPinTorns" is frozen in place by switching it to kinematic.
 */
using UnityEngine;

public class GibForce : MonoBehaviour 
{	
	float rotation;
	float speed;
	float lifeTimer; 
	bool notCollided = true;
	
	void Start()
	{
		if (tag == "rockGib")
		{
			// The integer form of Random.Range never returns its maximum, so each component falls
			// between -100 and 99. The z component is dropped when the vector is passed to the 2D
			// AddForce.
			GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.Range(-100,100),Random.Range(-100,100),Random.Range(-100,100)) * Time.deltaTime * 2, ForceMode2D.Impulse);
			
		}
		GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.Range(0,10),Random.Range(0,10),Random.Range(0,10)) * Time.deltaTime * 2, ForceMode2D.Impulse);
		GetComponent<Rigidbody2D>().AddForce(new Vector3(Random.Range(0,10),Random.Range(0,10),Random.Range(0,10)) * Time.deltaTime * 2, ForceMode2D.Impulse);
		transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
		transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
		rotation = Random.Range(0, 360);
		rotation = Random.Range(0, 360);
		rotation = Random.Range(0, 360);
		speed = Random.Range(0.5f, 2f);
		speed = Random.Range(0.5f, 2f);
		speed = Random.Range(0.5f, 2f);
	
	}
	
	void Update()
	{
		lifeTimer += Time.deltaTime;
		
		if (notCollided == true)
		{
			// The spin rate in degrees per second is rotation times speed. For example, 180 × 1.5
			// spins the piece at 270 degrees per second.
			transform.Rotate(new Vector3(0, 0, rotation) * Time.deltaTime * speed);
		}
		
		// Each frame, the colour moves 0.9 × deltaTime of the way toward full transparency, so the
		// fade eases out and never quite reaches zero. The Destroy call at seven seconds ends it.
		if (lifeTimer >= 5f)
		{
			GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 0), Time.deltaTime * 0.9f);  
		}
		else
		{
			GetComponent<SpriteRenderer>().color = Color.Lerp(GetComponent<SpriteRenderer>().color, new Color32(255, 255, 255, 255), Time.deltaTime * 0.9f);  
		}
		
		if (lifeTimer >= 7f)
		{
			Destroy(gameObject);
		}
	}
	
	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "RockPinTorns")
		{
			// Only this tag freezes the body. Any collision at all stops the spin, because
			// notCollided is cleared below either way.
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
		notCollided = false;
	}
}
