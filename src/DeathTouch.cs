/*
 * Kills or removes whatever touches this object, depending on its tag and the inspector flags.
 * Trigger and collision contacts each branch on tags: the player dies by one of three modes, and
 * balloons, boxes, portals, fluffballs and falling rocks are destroyed or flagged dead. Water
 * death is a chain of two coroutines, first lowering the player's gravity and then setting the
 * death flags. Update can switch the component off through disabled, either while the object is
 * not moving down or while the parent body is kinematic.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/Global/Other/DeathTouch")]

public class DeathTouch : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// The three death modes are tested in this order, so when several are set only the first
    /// applies; with none set, the player is left alone.
    /// </summary>
    public bool chaotic;
    public bool water;
    public bool disabled;
    public bool blankDeath;
    public bool changeToTriggerOnEnter;
    public bool killOnlyWhenFalling;
    public bool destroyFallingRocks;
    public bool dontKillPlayer;
    public bool bossArms;

    private Vector3 previousPosition;
    public bool dontKillportal;
    #endregion
    /// <summary>
    /// Stored by the trigger path so SetWaterGravity can still reach the player after its delay.
    /// </summary>
    GameObject player;
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!disabled)
        {
            if (col.gameObject.tag == "Player" && !dontKillPlayer)
            {
                player = col.gameObject;
                if (chaotic == true)
                {
                    PlayerBehaviour.dead = true;
                    PlayerBehaviour.chaoticDeath = true;
                }
                else if (water == true)
                {
                    // The player is frozen and the drowning animation blends in; the death flag
                    // itself follows about 1.6 seconds later, through SetWaterGravity (0.1 s) and
                    // WaterKillPlayer (1.5 s).
                    StartCoroutine(SetWaterGravity());
                    PlayerBehaviour.canPlyMove = false;

                    col.gameObject.GetComponent<Animator>().CrossFade("To Drowning", 0.15f);
                    
                    PlayerBehaviour.drownDeath = true;
                }
                else if (blankDeath == true)
                {
                    PlayerBehaviour.dead = true;
                    col.gameObject.GetComponent<PlayerBehaviour>().Die();
                }
            }

            if (col.gameObject.tag == "BalloonHead")
            {
                col.gameObject.GetComponentInParent<AirBalloonControls>().Die();
            }

            if (col.gameObject.tag == "Balloon" && col.gameObject.GetComponent<AirBalloonControls>() != null)
            {
                col.gameObject.GetComponent<AirBalloonControls>().Die();
            }

            // A falling rock that touches is replaced by a fresh one loaded from Resources at a
            // fixed spawn point, so the hazard repeats.
            if (col.gameObject.tag == "FallingRock" && destroyFallingRocks == true)
            {
                Destroy(col.gameObject);
                Instantiate(Resources.Load("Falling Rock"), new Vector3(73.859f, 14.174f, 0f), Quaternion.identity);
            }

            // A portal is destroyed only while it lies free; one the player is holding passes
            // through.
            if (col.gameObject.tag == "PortalHandheld" && !dontKillportal && col.gameObject.GetComponent<PickableObject>() != null && !col.gameObject.GetComponent<PickableObject>().pickedUp)
            {
                col.gameObject.GetComponent<PickableObject>().Die();
            }

            if (col.gameObject.tag == "Box")
            {
                print("Kutija upala");
                if (!col.gameObject.GetComponent<PickableObject>().pickedUp)
                {
                    col.gameObject.GetComponent<PickableObject>().Die();
                }
            }

            if (col.gameObject.tag == "Fluffball")
            {
                col.gameObject.GetComponent<FluffballBehaviour>().dead = true;
            }

            // Turns this collider and the one found by GetComponentInChildren into triggers, so
            // later contacts arrive through OnTriggerEnter2D instead.
            if (changeToTriggerOnEnter)
            {
                GetComponent<Collider2D>().isTrigger = true;
                GetComponentInChildren<Collider2D>().isTrigger = true;
            }
        }
    }

    /// <summary>
    /// Sets a weak gravity of 0.25 whose sign comes from the object's name, or, for other names,
    /// from the sign the player's gravity already has. For example, gravity -3 in a pool with
    /// another name gives -0.25.
    /// </summary>
    IEnumerator SetWaterGravity()
    {
        yield return new WaitForSeconds(0.1f);

        if (gameObject.name == "Water")
        {
            player.GetComponent<Rigidbody2D>().gravityScale = 0.25f;
        }
        else if (gameObject.name == "WaterInverted")
        {
            player.GetComponent<Rigidbody2D>().gravityScale = -0.25f;
        }
        else if (player.GetComponent<Rigidbody2D>().gravityScale > 0)
        {
            player.GetComponent<Rigidbody2D>().gravityScale = 0.25f;
        }
        else
        {
            player.GetComponent<Rigidbody2D>().gravityScale = -0.25f;
        }

        StartCoroutine(WaterKillPlayer());
    }

    IEnumerator WaterKillPlayer()
    {
        yield return new WaitForSeconds(1.5f);
        PlayerBehaviour.dead = true;
        PlayerBehaviour.drownDeath = true;
    }

    /// <summary>
    /// Handles solid contacts the same way as triggers, with differences. Water sets an animator
    /// bool and leaves movement on. A blank death only sets the static flag. Boxes die even while
    /// held. Fluffballs touching water are marked drowned rather than dead.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (!disabled)
        {
            if ((col.gameObject.tag == "Player"))
            {
                if (chaotic == true)
                {
                    PlayerBehaviour.dead = true;
                    PlayerBehaviour.chaoticDeath = true;
                }
                else if (water == true)
                {
                    StartCoroutine(SetWaterGravity());

                    col.gameObject.GetComponent<Animator>().SetBool("drowning", true);

                    PlayerBehaviour.drownDeath = true;
                }
                else if (blankDeath == true)
                {
                    PlayerBehaviour.dead = true;
                }
            }

            if (col.gameObject.tag == "Box")
            {
                col.gameObject.GetComponent<PickableObject>().Die();
            }
            if (col.gameObject.tag == "Fluffball")
            {
                if (water == false)
                {
                    col.gameObject.GetComponent<FluffballBehaviour>().dead = true;
                }
                else
                {
                    col.gameObject.GetComponent<FluffballBehaviour>().drowned = true;
                }
            }

            if (col.gameObject.tag == "BalloonHead")
            {
                col.gameObject.GetComponentInParent<AirBalloonControls>().Die();
            }

            if (changeToTriggerOnEnter)
            {
                GetComponent<Collider2D>().isTrigger = true;
                GetComponentInChildren<Collider2D>().isTrigger = true;
            }
        }
    }

    /// <summary>
    /// Recorded after all Update calls, so the next Update compares against where the object stood
    /// one frame earlier.
    /// </summary>
    void LateUpdate()
    {
        if (killOnlyWhenFalling)
        {
            previousPosition = transform.position;
        }
    }

    void Update()
    {
        if (killOnlyWhenFalling)
        {
            // Active only on frames where the object moved down: y going from 5.0 to 4.9 enables
            // it, while standing still or rising disables it.
            if (transform.position.y < previousPosition.y)
            {
                disabled = false;
            }
            else
            {
                disabled = true;
            }
        }

        // Runs after the falling check, so when both flags are set this one decides.
        if(bossArms)
        {
            if(GetComponentInParent<Rigidbody2D>().isKinematic)
            {
                disabled = true;
            }
            else
            {
                disabled = false;
            }
        }
    }
}
