/*
 * Launches the arrow along its local left with an impulse of speed × 50 and keeps it facing its
 * velocity each physics step. After lifespan seconds it fades out over 0.5 s and is destroyed 0.6
 * s later.
 */
using UnityEngine;
using System.Collections;

public class ArrowMovement : MonoBehaviour {

    public float speed;
    public float lifespan;

    Rigidbody2D rb;
    float angle;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.AddForce(-transform.right * speed * 50, ForceMode2D.Impulse);
        StartCoroutine(Die());
    }

    void FixedUpdate()
    {
        Vector3 tangent = rb.velocity;
        // Skipped at rest, where Atan2 would snap it to 0°.
        if (tangent != Vector3.zero)
        {
            angle = Mathf.Atan2(tangent.y, tangent.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    IEnumerator Die()
    {
        yield return new WaitForSeconds(lifespan);
        iTween.ColorTo(gameObject, new Color32(255, 255, 255, 0), 0.5f);
        StartCoroutine(Delete());
    }

    IEnumerator Delete()
    {
        yield return new WaitForSeconds(0.6f);
        Destroy(gameObject);
    }
}
