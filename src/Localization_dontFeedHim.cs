/*
 * Every frame, writes the "don't feed" label onto this object's TextMesh in the language stored
 * under "Language", defaulting to "English".
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization_dontFeedHim : MonoBehaviour {

    TextMesh txt;

    void Start()
    {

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
                // Embedded newlines stack the words one per line. The Chinese string has no breaks
                // and the Spanish one has a single break, so each language's line count follows
                // its own literal.
                txt.text = "Don't\nfeed\nhim";
                break;

            case "Simplified Chinese":
                txt.text = "不要给他食物。";
                break;

            case "French":
                txt.text = "Ne\npas\nle\nnourrir";
                break;
            case "German":
                txt.text = "Füttere\nihn\nnicht";
                break;
            case "Russian":
                txt.text = "Не\nкормить\nего";
                break;
            case "Spanish":
                txt.text = "No le des\nde comer";
                break;
            default:
                // Unmatched values keep the previous text and log every frame.
                print("Problem with language selection");
                break;
        }
    }
}
