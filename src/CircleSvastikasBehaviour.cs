/*
 * Stores the world positions of its first eight children, which must exist, as ring points for the
 * platforms.
 */
using UnityEngine;

public class CircleSvastikasBehaviour : MonoBehaviour {

    public Vector3[] positions;

	// Use this for initialization
	void Start ()
    {
        positions = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            positions[i] = transform.GetChild(i).transform.position;
        }
	}

}
