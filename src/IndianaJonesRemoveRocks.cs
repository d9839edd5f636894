/*
 * Restores a rock's state from PlayerPrefs when the scene starts. If all rocks already fell, or
 * only the big one fell and this object is named Big Rock or Small Rock, the rock is moved to (84,
 * 15, 0) and made kinematic. The linked checkpoint is deactivated unless FallenOnlyBigRock is 1.
 */
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

public class IndianaJonesRemoveRocks : MonoBehaviour {

    Rigidbody2D rb;
    public GameObject checkpointToActivate;

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();

        if (PlayerPrefs.GetFloat("RocksFallenAlready") == 1){
            transform.position = new Vector3(84, 15, 0);
            rb.isKinematic = true;
        }

        //ko je samo velik kamen dol 
        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") == 1){
            if (gameObject.name == "Big Rock" || gameObject.name == "Small Rock"){
                transform.position = new Vector3(84, 15, 0);
                rb.isKinematic = true;
            }
        }
        
        //Check if checkpoint should be turned off
        if (PlayerPrefs.GetFloat("FallenOnlyBigRock") != 1){
            if (checkpointToActivate != null){
                checkpointToActivate.SetActive(false);
            }
        }

    }
}
