using UnityEngine;

public class CustomLerp : MonoBehaviour {
	
	private bool lerpColor;
	private SpriteRenderer targetSprite;
	private Color32 color;
	private float speed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (lerpColor)
			targetSprite.color = Color.Lerp (targetSprite.color, color, Time.deltaTime * speed);
	}

	/// <summary>
	/// Adds a fresh CustomLerp to the target, so repeated calls stack competing lerps on the same
	/// sprite.
	/// </summary>
	public void LerpColor(GameObject target, Color32 targetColor, float animSpeed) {
		CustomLerp cl = target.AddComponent<CustomLerp> ();
		cl.targetSprite = target.GetComponent<SpriteRenderer> ();
		cl.color = targetColor;
		cl.speed = animSpeed;
		cl.lerpColor = true;
	}
}
