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
	/// Adds a CustomLerp to the target, or turns the one already there to the new colour, so the
	/// sprite ends at the last colour asked for.
	/// </summary>
	public void LerpColor(GameObject target, Color32 targetColor, float animSpeed) {
		CustomLerp cl = target.GetComponent<CustomLerp> ();
		if (cl == null)
			cl = target.AddComponent<CustomLerp> ();
		cl.targetSprite = target.GetComponent<SpriteRenderer> ();
		cl.color = targetColor;
		cl.speed = animSpeed;
		cl.lerpColor = true;
	}
}
