/*
 * Every frame, reads the saved language and swaps this object's UI Image to the matching one of
 * six assigned sprites. Start caches the Image once, then Update refreshes currentLanguage from
 * PlayerPrefs before CheckSprites applies it. A language change therefore shows on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgLocalization_BasicTutorial : MonoBehaviour {

    public Sprite english;
    public Sprite chinese;
    public Sprite french;
    public Sprite german;
    public Sprite russian;
    public Sprite spanish;
    string currentLanguage;

    Image img;

    // Use this for initialization
    void Start () {

        img = GetComponent<Image>();

    }
	
	// Update is called once per frame
	void Update () {

        currentLanguage = PlayerPrefs.GetString("Language", "English");
        CheckSprites();
    }

    void CheckSprites()
     {
        // Matching is exact and case-sensitive. Any other value, an empty string included, leaves
        // the current sprite in place and prints the message on every frame while it lasts.
        switch (currentLanguage)
        {
            case "English":
                img.sprite = english;
                break;

            case "Simplified Chinese":
                img.sprite = chinese;
                break;

            case "French":
                img.sprite = french;
                break;
            case "German":
                img.sprite = german;
                break;
            case "Russian":
                img.sprite = russian;
                break;
            case "Spanish":
                img.sprite = spanish;
                break;
            default:
                print("Problem with language selection");
                break;
        }
    }
}
