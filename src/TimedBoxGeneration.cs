/*
 * Every delay seconds, spawns a new box when the last one is gone, keeping at most one spawned box
 * alive. It also sets dontRespawn on the box's PickableObject if it has one.
 */
using UnityEngine;
using System.Collections;

public class TimedBoxGeneration : MonoBehaviour {

   
    public float delay;
    public GameObject box;
    GameObject currentBox;

    void OnEnable()
    {
        StartCoroutine(Generate());
    }

    IEnumerator Generate()
    {
        while(true){
            yield return new WaitForSeconds(delay);
            if (currentBox == null)
            {
                currentBox = Instantiate(box, transform.position, box.transform.rotation);
            }
            if (currentBox.GetComponent<PickableObject>() != null)
            {
                currentBox.GetComponent<PickableObject>().dontRespawn = true;
            }
        }

    }
}
