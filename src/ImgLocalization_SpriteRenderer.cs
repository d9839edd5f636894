/*
 * Sets this object's SpriteRenderer to one of six sprites according to the saved language. Unlike
 * the Image variants, the check runs only once, in Start.
 */
using UnityEngine;

public class ImgLocalization_SpriteRenderer : MonoBehaviour {

    public Sprite english;
    public Sprite chinese;
    public Sprite french;
    public Sprite german;
    public Sprite russian;
    public Sprite spanish;
    SpriteRenderer sr;

    string currentLanguage;

    // Use this for initialization
    void Start () {

        sr = GetComponent<SpriteRenderer>();
        // Start runs once per component, so a language saved later is not reflected here until the
        // object is created or re-enabled into a new Start. A missing key means "English".
        currentLanguage = PlayerPrefs.GetString("Language", "English");
        CheckSprites();

	}

    void CheckSprites()
    {
        switch (currentLanguage)
        {
            case "English":
                sr.sprite = english;
                break;

            case "Simplified Chinese":
                sr.sprite = chinese;
                break;

            case "French":
                sr.sprite = french;
                break;
            case "German":
                sr.sprite = german;
                break;
            case "Russian":
                sr.sprite = russian;
                break;
            case "Spanish":
                sr.sprite = spanish;
                break;
            default:
                // The sprite authored on the renderer stays when the value matches none of the six
                // cases.
                print("Problem with language selection");
                break;
        }
    }
}
