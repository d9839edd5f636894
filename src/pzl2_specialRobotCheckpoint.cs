/*
 * When the player enters, robotTalk and the sc object are both deactivated.
 */
using UnityEngine;

public class pzl2_specialRobotCheckpoint : MonoBehaviour {

    public GameObject robotTalk;
    public GameObject sc;

	void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            robotTalk.SetActive(false);
            sc.SetActive(false);
        }
    }
}
