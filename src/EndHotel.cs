/*
 * Disables the assigned PrideTest component when the player enters this trigger.
 */
using UnityEngine;

public class EndHotel : MonoBehaviour {
    public PrideTest pt;
    public SpriteRenderer[] sr;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            pt.enabled = false;
        }
    }
}
