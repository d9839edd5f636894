/*
 * Spins this object about z at speed degrees per second.
 */
using UnityEngine;

public class RotateAnything : MonoBehaviour
{
    public float speed;
    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
