/*
 * Lets the player free a hope piece by pressing the action button while standing in its trigger.
 * Freeing it sets freeLight, which the cage script watches. A PlayerPrefs flag keyed by the
 * object's name hides the piece on later loads and adds one to a running total.
 */
using UnityEngine;

public class FreeHopePiece : MonoBehaviour
{
    public bool showText;
    public bool freeLight;

    string pieceName;
    bool setOnce;

    // Use this for initialization
    void Start()
    {

        pieceName = gameObject.name;
        // The object's name is the save key, so two pieces with the same name share one saved
        // state.
        if (PlayerPrefs.GetFloat(pieceName) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a deactivated piece no longer reacts to the
        // button.
        Button_Action.ActionButtonPressed += Action;
    }

    void OnDisable()
    {
        Button_Action.ActionButtonPressed -= Action;
    }

    void Action()
    {
        if (showText)
        {
            freeLight = true;

            // setOnce keeps repeated presses from counting this piece more than once per load.
            if (setOnce == false)
            {
                PlayerPrefs.SetFloat(pieceName, 1);
                PlayerPrefs.SetInt("HopePiecesTotal", PlayerPrefs.GetInt("HopePiecesTotal", 0) + 1);
                setOnce = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Player objects on the IgnoreCollision layer neither show nor hide the prompt.
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
            showText = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision"))
        {
            showText = false;
        }
    }
}
