/*
 * Gives the boat a single impulse of force each time the linked SwitchToggler turns on. forceOnce
 * blocks repeats until the toggler reads off again, which re-arms the impulse.
 */
using UnityEngine;

public class RowingBoat : MonoBehaviour
{

    public SwitchToggler swt;
    public Vector2 force;
    Rigidbody2D rb;
    bool forceOnce;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (swt.activated && forceOnce == false)
        {
            rb.AddForce(force, ForceMode2D.Impulse);
            forceOnce = true;
        }
        if (swt.activated == false)
        {
            forceOnce = false;
        }
    }
}
