/*
 * Gives one push in a set direction to each non-player body entering its trigger. Start turns the
 * direction text into a code without regard to case; any other text leaves the code 0, which
 * matches no case and pushes nothing.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/Forcefield")]

public class Forcefield : MonoBehaviour
{
    [Header("Valid input: up, left, right, down")]
    public string direction;
    public float strength;
        
    private int directionNumber;

    void Start()
    {
        if (direction.ToLower() == "up")
        {
            directionNumber = 1;
        }
        else if (direction.ToLower() == "down")
        {
            directionNumber = -1;
        }
        else if (direction.ToLower() == "left")
        {
            directionNumber = -2;
        }
        else if (direction.ToLower() == "right")
        {
            directionNumber = 2;
        }
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            return;
        }

        // The impulse is strength times the frame time and is applied once on entry; strength 500
        // with a 0.02 s frame gives an impulse of 10.
        switch (directionNumber)
        {
            case 1:
                col.GetComponent<Rigidbody2D>().AddForce(Vector2.up * Time.deltaTime * strength, ForceMode2D.Impulse);
                break;
            case -1:
                col.GetComponent<Rigidbody2D>().AddForce(Vector2.down * Time.deltaTime * strength, ForceMode2D.Impulse);
                break;
            case 2:
                col.GetComponent<Rigidbody2D>().AddForce(Vector2.right * Time.deltaTime * strength, ForceMode2D.Impulse);
                break;
            case -2:
                col.GetComponent<Rigidbody2D>().AddForce(Vector2.left * Time.deltaTime * strength, ForceMode2D.Impulse);
                break;
        }
    }
}
