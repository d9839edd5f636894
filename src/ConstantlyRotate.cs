/*
 * Spins the object about its z axis at speed degrees per second, in one direction when left is set
 * and in the opposite direction otherwise.
 */
using UnityEngine;
 
[AddComponentMenu("Scripts/Global/Other/ConstantlyRotate")]
public class ConstantlyRotate : MonoBehaviour {

    public bool pauseMenu;
    [Header("If not left, it's gonna rotate right")]
    public bool left;
    public float speed;

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime gives the fixed step, so the rate is per second of game
    /// time.
    /// </summary>
    void FixedUpdate () {
        if (left)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * speed);
        }
        else
        {
            transform.Rotate(Vector3.back * Time.deltaTime * speed);
        }
	}

	/// <summary>
	/// With pauseMenu set, the object is rotated in both Update and FixedUpdate, so the two amounts
	/// add up.
	/// </summary>
	void Update () 
	{
		if(pauseMenu)
		{
            if (left)
            {
                transform.Rotate(Vector3.forward * Time.deltaTime * speed);
            }
            else
            {
                transform.Rotate(Vector3.back * Time.deltaTime * speed);
            }
        }
	}
}
