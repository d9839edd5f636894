/*
 * Every frame, sets this object's TextMesh to the next-floor label in the saved language. The
 * language is read from the "Language" PlayerPrefs key, defaulting to "English".
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization_nextFloor : MonoBehaviour {

    TextMesh txt;

    void Start()
    {

        // Cached in Start. ChangeLanguage writes to it every frame, so a TextMesh must be
        // attached.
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
                txt.text = "Next Floor";
                break;

            case "Simplified Chinese":
                txt.text = "下一楼。";
                break;

            case "French":
                txt.text = "Étage suivant";
                break;
            case "German":
                txt.text = "Nächste Ebene";
                break;
            case "Russian":
                txt.text = "Следующий этаж";
                break;
            case "Spanish":
                txt.text = "Próximo piso";
                break;
            // An unrecognised language leaves the label unchanged and prints the message on every
            // frame.
            default:
                print("Problem with language selection");
                break;
        }
    }
}
