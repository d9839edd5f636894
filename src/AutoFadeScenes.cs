using UnityEngine;
using UnityEngine.SceneManagement;
 
[AddComponentMenu("Scripts/Global/Other/AutoFadeScenes")]
public class AutoFadeScenes : MonoBehaviour
{
    public static bool shouldFadeIn;
    public static bool shouldFadeOut;
    /// <summary>
    /// cube must be assigned before LoadScene is called; it is instantiated at the origin.
    /// </summary>
    public static GameObject cube;
    float fadeInTime;
    float fadeOutTime;
    
    void Update()
    {
        
    }

    public static void LoadScene(int scene, float fadeOutTime, float fadeInTime, Color color)
    {
        fadeInTime = fadeInTime;
        fadeOutTime = fadeOutTime;
        Instantiate(cube, Vector3.zero, Quaternion.identity);
        // The tint is written to the object held in cube.
        cube.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, color.a);
        shouldFadeIn = true;
    }    

    public static void LoadScene(string scene, float fadeOutTime, float fadeInTime, Color color)
    {
        
    }
}
