/*
 * Every frame, writes the "feed" label onto this object's TextMesh in the language stored under
 * "Language", with "English" as the default.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization_feedHim : MonoBehaviour {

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
                // The newline puts each word on its own line. The Chinese label is a single line,
                // so its height differs from the others.
                txt.text = "Feed\nhim";
                break;

            case "Simplified Chinese":
                txt.text = "给他食物。";
                break;

            case "French":
                txt.text = "Le\nnourrir";
                break;
            case "German":
                txt.text = "Füttere\nihn";
                break;
            case "Russian":
                txt.text = "Покормить\nего";
                break;
            case "Spanish":
                txt.text = "Dale de\ncomer";
                break;
            // For any other value the label keeps its last text and the message is printed once
            // per frame.
            default:
                print("Problem with language selection");
                break;
        }
    }

   }
