using UnityEngine;

/// <summary>
/// Non-dim clouds get alpha 50 to 149 and dim ones 20 to 49, out of 255.
/// </summary>
public class MovingCloudBehaviour : MonoBehaviour
{

    float speed;
    public bool dim;

    SpriteRenderer sr;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();

        speed = Random.Range(0.1f, 0.3f);
        speed = Random.Range(0.1f, 0.3f);

        if (!dim)
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, (byte)Random.Range(50, 150));
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, (byte)Random.Range(20f, 50f));
        }
    }

    void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * speed);
        transform.Rotate(Vector3.right * Time.deltaTime * speed);

        // Past x = 31 the lerp factor is zero, so the fade does not advance; destruction only
        // happens if alpha is already at or below 1.
        if (transform.position.x >= 31)
        {
            sr.color = Color.Lerp(sr.color, new Color32(255, 255, 255, 0), Time.deltaTime * 0);
            if (sr.color.a <= 1)
            {
                Destroy(gameObject);
            }
        }
    }
}
