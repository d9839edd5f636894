/*
 * Sets the parent ChangeGravityUpDown's instantChange from the player's gravity as they enter this
 * collider, and disables the paired DownPortalCollider.
 */
using UnityEngine;

public class UpPortalCollider : MonoBehaviour
{
    ChangeGravityUpDown changeGravity;
    Rigidbody2D rb;
    public DownPortalCollider otherCol;
    public bool disabled;

    void Start()
    {
        changeGravity = GetComponentInParent<ChangeGravityUpDown>();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && disabled == false)
        {   
            rb = col.GetComponent<Rigidbody2D>();

            // The mapping is the reverse of DownPortalCollider: gravity 1 gives a delayed flip and
            // -1 an instant one, while other scales leave it unchanged.
            if(rb.gravityScale == 1) {
                changeGravity.instantChange = false;
            }
            else if(rb.gravityScale == -1) {
                changeGravity.instantChange = true;
            }
            otherCol.disabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        // A collider disabled by its partner re-enables itself when the player leaves, so the pair
        // can be used again.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && disabled == true)
        {   
            disabled = false;
        }
    }
}
