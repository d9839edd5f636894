/*
 * Caches the parent object's Rigidbody2D when the component starts, and holds a static
 * bumpingLedge flag that is shared by every instance.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Player/DoNotBumpIntoLedge")]
public class DoNotBumpIntoLedge : MonoBehaviour
{
	private Rigidbody2D plyRB;
	public static bool bumpingLedge;
	
	void Start ()
	{
		plyRB = transform.parent.GetComponent<Rigidbody2D>();
	}
}
