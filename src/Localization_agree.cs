/*
 * Every frame, sets this object's TextMesh to the agreeing answer in the saved language. The
 * language is read from the "Language" PlayerPrefs key, with "English" as the fallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization_agree : MonoBehaviour {

    TextMesh txt;

    void Start() {

        // Cached once. ChangeLanguage dereferences it every frame, so the object needs a TextMesh
        // component.
        txt = GetComponent<TextMesh>();

    }

    void Update() {

        ChangeLanguage();

    }

    void ChangeLanguage()
    {
        string currentLanguage = PlayerPrefs.GetString("Language", "English");
        switch (currentLanguage)
        {
            case "English":
                txt.text = "It can";
                break;

            case "Simplified Chinese":
                txt.text = "它可以";
                break;

            case "French":
                txt.text = "C’est possible";
                break;
            case "German":
                txt.text = "Ich kann";
                break;
            case "Russian":
                txt.text = "Оно может";
                break;
            case "Spanish":
                txt.text = "Puede";
                break;
            // An unknown value leaves the last text shown and logs on every frame.
            default:
                print("Problem with language selection");
                break;
        }
    }

}
