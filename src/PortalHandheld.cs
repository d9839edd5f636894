/*
 * Each frame copies pickedUp into the child RucniPortal's activated flag, and disables this
 * object's box collider while it is held.
 */
using UnityEngine;

public class PortalHandheld : MonoBehaviour
{
    public bool pickedUp;
    RucniPortal rucniScript;
    BoxCollider2D boxCol;

    void Start()
    {
        rucniScript = GetComponentInChildren<RucniPortal>();
        boxCol = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        if(pickedUp) {
            rucniScript.activated = true;
            boxCol.enabled = false;
        }
        else {
            rucniScript.activated = false;
            boxCol.enabled = true;
        }
    }
}
