/*
 * Saves RocksFallenAlready as 1 when the player enters, which IndianaJones and
 * IndianaJonesRemoveRocks read at the next scene start.
 */
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

public class IndianaMoveRocks : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            PlayerPrefs.SetFloat("RocksFallenAlready", 1);
        }
    }
}
