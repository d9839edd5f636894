/*
 * Once the player enters this trigger, it eases the main camera's vignette intensity toward
 * targetIntensity every frame; lerp is never reset.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ChangeVignetting : MonoBehaviour
{

    bool lerp;
    public float targetIntensity;
    public GameObject mainCam;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (lerp)
        {
            
            // Each frame closes 0.9·deltaTime of the remaining gap, so the intensity approaches
            // the target gradually.
            mainCam.GetComponent<VignetteAndChromaticAberration>().intensity = Mathf.Lerp(mainCam.GetComponent<VignetteAndChromaticAberration>().intensity, targetIntensity, Time.deltaTime * 0.9f);

        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {

            lerp = true;
        }
    }
}
