/*
 * Drives a small creature that fades to black when dead or drowned and plays its sound once. While
 * it is idle, two self-restarting coroutines roll dice at random intervals. One picks an idle
 * animation and the other gives the creature a small sideways push. Touching the Player sets the
 * scared animation state, and releasing it clears that state after a short delay.
 */
using UnityEngine;
using System.Collections;

public class FluffballBehaviour : MonoBehaviour
{
    public bool moves;
    Animator anim;
    float dice;

    /// <summary>
    /// Set only by Player collisions; while it is true, RandomBehavior picks no idle animation.
    /// </summary>
    bool scared;

    public bool pickedUp;
    public bool dead;
    Rigidbody2D rb;

    SpriteRenderer spr;

    public bool drowned;

    bool playDeathOnce;

    public bool canPlayDeath;

    bool drownOnce = true;

    void Start()
    {
        anim = GetComponent<Animator>();
        // Each coroutine ends by starting a fresh copy of itself, so the loops run for the
        // object's whole lifetime.
        StartCoroutine(RandomBehavior());
        rb = GetComponent<Rigidbody2D>();

        spr = GetComponent<SpriteRenderer>();

        if (moves)
        {
            StartCoroutine(RandomMove());
        }
    }

    void Update()
    {
        // dead is checked first, so if both flags are set the dead branch wins and the faster fade
        // is used.
        if (dead)
        {
            // Lerp with a factor of deltaTime * 4 moves the colour a fraction of the way each
            // frame, so it approaches black without a fixed end time.
            spr.color = Color.Lerp(spr.color, new Color32(0, 0, 0, 255), Time.deltaTime * 4);
            // playDeathOnce is shared with the drowned branch, so the sound plays at most once
            // whichever way the creature dies.
            if (playDeathOnce == false && canPlayDeath)
            {
                GetComponent<AudioSource>().Play();
                playDeathOnce = true;
            }

        }
        else if (drowned)
        {
            spr.color = Color.Lerp(spr.color, new Color32(0, 0, 0, 255), Time.deltaTime * 2);
            // The upward push and the lighter gravity hold while drowned, so it floats up; the sound
            // plays once.
            if (drownOnce)
            {
                rb.AddForce(Vector2.up * Time.deltaTime * 55, ForceMode2D.Force);
                rb.gravityScale = 0.05f;
                if (canPlayDeath && !playDeathOnce) { GetComponent<AudioSource>().Play(); playDeathOnce = true; }
            }
        }
    }

    IEnumerator RandomMove()
    {
        yield return new WaitForSeconds(Random.Range(3f, 7f));
        // The timer keeps running while the creature is picked up or dead; only the push is
        // skipped.
        if (!pickedUp && !dead)
        {
            // The int overload of Range excludes its upper bound, so the dice is 0 or 1 and one of
            // the two directions is always chosen.
            dice = Random.Range(0, 2);
            if (dice == 0)
            {
                rb.AddForce(Vector2.left * Time.deltaTime * 2, ForceMode2D.Impulse);
            }
            else if (dice == 1)
            {
                rb.AddForce(Vector2.right * Time.deltaTime * 2, ForceMode2D.Impulse);
            }
        }

        StartCoroutine(RandomMove());
    }

    IEnumerator RandomBehavior()
    {
        yield return new WaitForSeconds(Random.Range(1f, 3f));
        if (!pickedUp && !dead && !scared)
        {
            // The dice is 0, 1 or 2; a roll of 0 leaves the animator unchanged.
            dice = Random.Range(0, 3);

            if (dice == 0)
            {

            }
            else if (dice == 1)
            {
                anim.SetBool("lookup", true);
            }
            else if (dice == 2)
            {
                anim.SetBool("blink", true);
            }
        }

        StartCoroutine(RandomBehavior());
    }

    /// <summary>
    /// Clears both idle flags that RandomBehavior sets; nothing in this class calls it.
    /// </summary>
    public void ResetBools()
    {
        anim.SetBool("lookup", false);
        anim.SetBool("blink", false);
    }

    void OnCollisionEnter2D (Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.SetFloat("scaredTransition", 1);
            anim.SetBool("scared", true);
            scared = true;
        }
    }

    void OnCollisionExit2D (Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            anim.SetFloat("scaredTransition", -1);
            // The scared flag itself is cleared only 0.2 s later, after scaredTransition has
            // already been set to -1.
            StartCoroutine(StopBeingScared());
            scared = false;
        }
    }

    IEnumerator StopBeingScared()
    {
        yield return new WaitForSeconds(0.2f);
        anim.SetBool("scared", false);
    }
}
