/*
 * Moves a platform round eight points held by the parent CircleSvastikasBehaviour, using its own
 * name as the current index. After half a second, and again whenever its four-second linear tween
 * ends, it advances one point. A player touching it is parented to it to ride along, and is
 * unparented on leaving.
 */
using UnityEngine;
using System.Collections;


public class CircleSvastikas : MonoBehaviour
{

    CircleSvastikasBehaviour csb;
    int nameNum;
    Vector3 position;

    void Start()
    {
        csb = GetComponentInParent<CircleSvastikasBehaviour>();
        StartCoroutine(StartMoving());
       
    }

    IEnumerator StartMoving()
    {
        // Gives the parent's Start time to fill positions before they are read.
        yield return new WaitForSeconds(0.5f);
        nameNum = int.Parse(name);
        nameNum++;
        // For example, name "7" wraps to 0 and targets positions[0].
        if (nameNum == 8)
        {
            nameNum = 0;
        }
        name = nameNum.ToString();
        position = csb.positions[nameNum];
        iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.transform.parent = transform;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.transform.parent = null;
        }
    }

    void MoveNext()
    {
        nameNum = int.Parse(name);
        nameNum++;
        if (nameNum == 8)
        {
            nameNum = 0;
        }
        name = nameNum.ToString();
        position = csb.positions[nameNum];
        iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MoveNext", "oncompletetarget", gameObject));
    }

}
