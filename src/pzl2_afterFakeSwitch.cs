/*
 * When the player enters, it sets the PomeriMovingWall preference to 1. It moves the wooden
 * elevator by weu.offset if its local height is 30 or less, and then disables that
 * WoodenElevatorUpdated component.
 */
using UnityEngine;

public class pzl2_afterFakeSwitch : MonoBehaviour {

    public GameObject woodenElevetaor;
    WoodenElevatorUpdated weu;

	void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            if(PlayerPrefs.GetFloat("PomeriMovingWall") != 1f)
            {
                PlayerPrefs.SetFloat("PomeriMovingWall", 1f);
            }

            weu = woodenElevetaor.GetComponent<WoodenElevatorUpdated>();

            if(woodenElevetaor.transform.localPosition.y <= 30)
            {
                woodenElevetaor.transform.position = woodenElevetaor.transform.position + weu.offset;
            }

            weu.enabled = false;
        }
    }
}
