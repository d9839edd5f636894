/*
 * Marks one spot in the boss fight. Its trigger tracks whether the player is standing there, and
 * it spawns portals or stalagmites at its own position. Spawning a portal clears free, and the
 * portal sets free again when it finishes. The rotation is upright for gravity 1 and turned 180
 * degrees for any other value.
 */
using UnityEngine;

public class BossFightPlayerChecker : MonoBehaviour
{

    public GameObject blackPortal;
    public GameObject stalagmite;

    public bool here;
    public bool free;

    void Start()
    {
        free = true;
        here = false;
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            here = true;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            here = false;
        }
    }

    /// <summary>
    /// The portal is parented here so that its Finish coroutine can find this checker through
    /// GetComponentInParent and reset free.
    /// </summary>
    public void SpawnPortal(bool special, int gravity)
    {
        Quaternion rotation;
        if (gravity == 1)
        {
            rotation = Quaternion.identity;
        }
        else
        {
            rotation = Quaternion.Euler(0, 0, 180);
        }
        GameObject go = Instantiate(blackPortal, transform.position, rotation);
        go.GetComponent<BossFightPortalBehaviour>().special = special;
        free = false;
        go.transform.parent = transform;
    }

    public void SpawnStalagmite(int gravity)
    {
        Quaternion rotation;
        if (gravity == 1)
        {
            rotation = Quaternion.identity;
        }
        else
        {
            rotation = Quaternion.Euler(0, 0, 180);
        }
        GameObject go = Instantiate(stalagmite, transform.position, rotation);
        go.GetComponent<BossFightStalagmite>().gravity = gravity;
    }
}
