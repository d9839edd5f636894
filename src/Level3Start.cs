using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Saves this scene's build index as the checkpoint to load.
/// </summary>
public class Level3Start : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Stored as a float under "levelToLoad"; whatever reads it back must use GetFloat and
        // convert it to an int index.
        PlayerPrefs.SetFloat("levelToLoad", SceneManager.GetActiveScene().buildIndex);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
