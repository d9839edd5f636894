/*
 * A trigger zone that kills any non-trigger Box object inside it that is not being carried. It can
 * first move the box's respawn point to whereToRespawn, and it can show a dialog line.
 */
using UnityEngine;

public class BoxStuckChecker : MonoBehaviour
{
    PickableObject po;
    public bool showMessage;
    bool showOnce;
    public Transform whereToRespawn;

    void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag == "Box" && !col.isTrigger)
        {
            po = col.gameObject.GetComponent<PickableObject>();
            if(whereToRespawn != null)
            {
                po.respawnPos = whereToRespawn.position;
            }
            if(!po.pickedUp)
            {
                po.Die();
                // showOnce limits the dialog to this component's first kill, and only when
                // showMessage is set.
                if(!showOnce && showMessage)
                {
                   HopeLightAppear.hopeLightShowUp = true;
                    CutsceneDialog.SetSubtitles("Are you trying to break the world?");
                    CutsceneDialog.StartTalking(true);
                    showOnce = true; 
                }
                
            }
        }
    }
    void Update()
    {
        
    }
}
