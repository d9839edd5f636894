/*
 * While enabled, it hides the main menu and listens for the action button. Each press hides
 * disableObjects and enables enableObjects in order. If it meets one already active, it reopens
 * the main menu and disables itself.
 */
using UnityEngine;

public class LoadCheckpoint_Enabler : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject[] disableObjects;
    public GameObject[] enableObjects;

    void OnEnable(){
        mainMenu.SetActive(false);
        Button_Action.ActionButtonPressed += Return;
    }
    /// <summary>
    /// Unsubscribing here stops Return from running while this object is inactive.
    /// </summary>
    void OnDisable(){
        mainMenu.SetActive(true);
        Button_Action.ActionButtonPressed -= Return;
    }

    void Return(){
        foreach (var item in disableObjects)
        {
            item.SetActive(false);    
        }

        foreach (var item in enableObjects)
        {
            if(item.activeSelf){
                mainMenu.SetActive(true);
                gameObject.SetActive(false);
                return;
            } else {
                item.SetActive(true);
            }
        }
    }
}
