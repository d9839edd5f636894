/*
 * When the player enters the trigger, this sets or clears isKinematic on a target body, then
 * writes a flag and a checkpoint position to PlayerPrefs and activates that checkpoint. Start only
 * prints warnings for a bad mode or a missing target.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Other/OnTriggerKinematic")]

public class OnTriggerKinematic : MonoBehaviour
{
    [Header("1 = Kinematic on, -1 = Kinematic off on trigger enter")]
    public int mode;
    [Header("The object that is supposed to enter the trigger")]
    public GameObject target;
    public GameObject checkpointToActivate;

    void Start()
    {
        if (mode != 1 && mode != -1)
        {
            print("OnTriggerKinematic: *Mode has to be 1 or -1!");
        }

        if (target == null)
        {
            print("OnTriggerKinematic: *Target can't be empty!");
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // A mode other than 1 or -1 leaves the body unchanged, but the checkpoint step below
            // still runs.
            if (mode == 1)
            {
                target.GetComponent<Rigidbody2D>().isKinematic = true;
            }
            else if (mode == -1)
            {
                target.GetComponent<Rigidbody2D>().isKinematic = false;
            }
        }

        // Runs on every player entry, so the flag and position are written again each time.
        if(col.gameObject.tag == "Player")
        {
            PlayerPrefs.SetFloat("FallenOnlyBigRock", 1f);
            checkpointToActivate.SetActive(true); Checkpoint.SetPositionInPrefs(checkpointToActivate.transform.position.x, checkpointToActivate.transform.position.y, checkpointToActivate.transform.position.z);
        }
    }
}
