/*
 * Child triggers named Left or Right record the side the player entered from in a static string
 * that ChangeGravity reads. They call the parent's ChangeGravity.ResetValues when the player
 * leaves.
 */
using UnityEngine;

public class LeftOrRightOfPortal : MonoBehaviour
{
    /// <summary>
    /// Static, so every portal shares the last side written.
    /// </summary>
    public static string leftRight;
    ChangeGravity cg;

    void Start()
    {
        cg = transform.parent.gameObject.GetComponent<ChangeGravity>();
    }

    void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player")
        {
            // Only the exact names Left and Right write a value; any other name keeps the previous
            // one.
            if(gameObject.name == "Left") {
                leftRight = "left";
            }
            else if (gameObject.name == "Right") {
                leftRight = "right";
            }
        }
    }

    void OnTriggerExit2D(Collider2D col) {
        if(col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && col.gameObject.tag == "Player") {
            cg.ResetValues();
        }
    }
}
