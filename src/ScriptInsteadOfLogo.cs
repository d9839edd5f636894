using UnityEngine;

public class ScriptInsteadOfLogo : MonoBehaviour {

	float timer;
	int currentLevel;

	void Start () {
		currentLevel = Application.loadedLevel;
	}
	
	void Update () {
	
		timer += Time.deltaTime;
		// Once true, this condition stays true, so the load is requested on every later frame.
		if (timer >= 4f || Input.anyKeyDown) {
			AutoFade.LoadLevel(currentLevel + 1,1f,1f,Color.black);
		}
	}
}
