/*
 * Drifts a cloud to the right at a random 0.1 to 0.3 units per second with a random translucent
 * alpha, 50 to 149 normally or about 20 to 50 when dim, and fades and destroys it past x = 31.
 */
using UnityEngine;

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

        // Past x = 31 the cloud fades out, and is destroyed once its alpha is down to 1 of 255.
        if (transform.position.x >= 31)
        {
            // Lerping by Time.deltaTime moves the colour a frame-rate-scaled fraction of the way
            // to transparent each frame, so alpha shrinks roughly exponentially and needs the
            // threshold below to finish.
            sr.color = Color.Lerp(sr.color, new Color32(255, 255, 255, 0), Time.deltaTime);
            if (sr.color.a <= 1f / 255f)
            {
                Destroy(gameObject);
            }
        }
    }
}
