/*
 * Moves the object back and forth between two spots at a fixed speed, starting toward Spot1. The
 * step value selects the target spot.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/TwoWayPatrol")]
public class TwoWayPatrol : MonoBehaviour 
{
	public GameObject Spot1;
	public GameObject Spot2;
	Vector3 smoothDampVel;
	public float speed;
	private int step;

	void Start()
	{
		step = 0;
	}

	void Update()
	{
		if (step == 0)
		{	
			transform.position = Vector3.MoveTowards (transform.position, Spot1.transform.position, Time.deltaTime * speed);
		}
		if (step == 1)
		{
			transform.position = Vector3.MoveTowards (transform.position, Spot2.transform.position, Time.deltaTime * speed);
		}

		// MoveTowards lands exactly on the target, so equality becomes true on arrival. Reaching
		// Spot1 switches the target to Spot2, and reaching Spot2 switches it back.
		if(transform.position == Spot1.transform.position)
		{
			step++;
		}

		if(transform.position == Spot2.transform.position)
		{
			step = 0;
		}
	}

}
