/*
 * Moves a bomb at twice moveSpeed along x, or along y when y is set. Touching the player,
 * obstacles, arrows, the balloon or its head sets off its child ClaymoreBlast, and the balloon
 * cases also kill the balloon or the player. Once no child remains, it removes itself and the
 * explosion object 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class BombicaBehaviour : MonoBehaviour
{

    Rigidbody2D rb;
    public float moveSpeed;
    bool once;
    public GameObject explosion;
    public bool y;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        if (!y)
        {
            rb.velocity = new Vector2(moveSpeed * 2, 0);
        }
        else
        {
            rb.velocity = new Vector2(0, moveSpeed * 2);
        }
    }

    void FixedUpdate()
    {
        // A missing child is taken as already exploded; once stops the coroutine from starting
        // every step.
        if (transform.childCount == 0 && !once)
        {
            StartCoroutine(DestroyMe());
            once = true;
        }
    }

    IEnumerator DestroyMe()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(explosion);
        Destroy(this.gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player" || col.tag == "FallingRock" || col.tag == "Box" || col.tag == "StickArrow" || col.tag == "DestroyArrow" || col.tag == "DestroyBombica")
        {
            // Guards the exploded case, where GetComponentInChildren would find nothing.
            if (transform.childCount != 0)
            {
                GetComponentInChildren<ClaymoreBlast>().Explode();
            }
        }
        if (col.tag == "BalloonHead")
        {
            col.gameObject.GetComponentInParent<AirBalloonControls>().Die();
            if (transform.childCount != 0)
            {
                GetComponentInChildren<ClaymoreBlast>().Explode();
            }
        }
        if (col.tag == "Balloon")
        {
            GameObject.Find("Player").GetComponent<PlayerBehaviour>().Die();
            if (transform.childCount != 0)
            {
                GetComponentInChildren<ClaymoreBlast>().Explode();
            }
        }
    }
}
