/*
 * Each physics step, once the camera is zoomed in to size 4.110188 or less and the static
 * shouldFade flag is on, eases the sprite toward opaque or transparent white and raises the static
 * silentRain flag.
 */
using UnityEngine;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/FadeWall")]
public class FadeWall : MonoBehaviour {


	public Camera mainCam;
	public float fadeSpeed;
	private Color32 spriteColor;
	public bool fadeIn;
	public static bool silentRain;
	private bool disableScript;
	public static bool shouldFade;

	void Update()
	{
	}


	void FixedUpdate () 
	{
		if(mainCam.orthographicSize <= 4.110188f && shouldFade)
		{
			// Lerping with a factor of deltaTime times fadeSpeed approaches the target colour but
			// never exactly reaches it.
			if(fadeIn)
				gameObject.GetComponent<SpriteRenderer>().color = Color.Lerp(gameObject.GetComponent<SpriteRenderer>().color,new Color32(255,255,255,255), Time.deltaTime * fadeSpeed);
			else
				gameObject.GetComponent<SpriteRenderer>().color = Color.Lerp(gameObject.GetComponent<SpriteRenderer>().color,new Color32(255,255,255,0), Time.deltaTime * fadeSpeed);
			silentRain = true;
		}
	}
}
