/*
 * Keeps this object's UI Image in step with the saved language by choosing one of six sprites
 * every frame. Start caches the Image, and Update reads the "Language" key into currentLanguage.
 * CheckSprites then copies the matching imgX field onto the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImgLocalization_QuoteI : MonoBehaviour {

    public Sprite imgEnglish;
    public Sprite imgChinese;
    public Sprite imgFrench;
    public Sprite imgGerman;
    public Sprite imgRussian;
    public Sprite imgSpanish;
    string currentLanguage;

    Image img;

    // Use this for initialization
    void Start () {

        img = GetComponent<Image>();

    }

    // Update is called once per frame
    void Update () {

        // With no "Language" key stored, GetString returns "English", so a first run shows
        // imgEnglish.
        currentLanguage = PlayerPrefs.GetString("Language", "English");
        CheckSprites();
    }

    void CheckSprites()
     {
        // Only these six exact strings change the sprite. Anything else keeps the previous one and
        // logs once per frame.
        switch (currentLanguage)
        {
            case "English":
                img.sprite = imgEnglish;
                break;

            case "Simplified Chinese":
                img.sprite = imgChinese;
                break;

            case "French":
                img.sprite = imgFrench;
                break;
            case "German":
                img.sprite = imgGerman;
                break;
            case "Russian":
                img.sprite = imgRussian;
                break;
            case "Spanish":
                img.sprite = imgSpanish;
                break;
            default:
                print("Problem with language selection");
                break;
        }
    }
}
