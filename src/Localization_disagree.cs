/*
 * Every frame, sets this object's TextMesh to the refusing answer in the saved language. The
 * language is read from the "Language" PlayerPrefs key, which falls back to "English".
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization_disagree : MonoBehaviour {

    TextMesh txt;

    void Start()
    {

        // Cached once in Start. The object needs a TextMesh, since ChangeLanguage writes to it
        // every frame.
        txt = GetComponent<TextMesh>();

    }

    void Update()
    {

        ChangeLanguage();

    }

    void ChangeLanguage()
    {
        string currentLanguage = PlayerPrefs.GetString("Language", "English");
        switch (currentLanguage)
        {
            case "English":
                txt.text = "It can't";
                break;

            case "Simplified Chinese":
                txt.text = "它不可以";
                break;

            case "French":
                txt.text = "Ce n’est pas possible";
                break;
            case "German":
                txt.text = "Ich kann nicht";
                break;
            case "Russian":
                txt.text = "Оно не может";
                break;
            case "Spanish":
                txt.text = "No puede";
                break;
            // Any other value keeps whatever text was last set and prints the message once per
            // frame.
            default:
                print("Problem with language selection");
                break;
        }
    }

}
