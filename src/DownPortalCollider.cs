/*
 * Sets the parent ChangeGravityUpDown's instantChange from the player's gravity as they enter this
 * collider, and disables the paired UpPortalCollider so that it doesn't override the choice.
 */
using UnityEngine;

public class DownPortalCollider : MonoBehaviour
{
    ChangeGravityUpDown changeGravity;
    Rigidbody2D rb;
    public UpPortalCollider otherCol;
    public bool disabled;

    void Start()
    {
        changeGravity = GetComponentInParent<ChangeGravityUpDown>();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && disabled == false)
        {   
            rb = col.GetComponent<Rigidbody2D>();

            // At gravity 1 the flip is instant and at -1 it is delayed; any other scale leaves
            // instantChange unchanged.
            if(rb.gravityScale == 1) {
                changeGravity.instantChange = true;
            }
            else if(rb.gravityScale == -1) {
                changeGravity.instantChange = false;
            }
            otherCol.disabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        // A collider disabled by its partner re-enables itself when the player leaves it.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && disabled == true)
        {   
            disabled = false;
        }
    }
}
