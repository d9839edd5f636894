/*
 * Floor button that lights up and plays a sound while a solid object rests in its trigger.
 * Animals, fluffballs, the IgnoreCollision layer and trigger colliders are ignored.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Global/Environment/PushGroundButton")]
public class PushGroundButton : MonoBehaviour
{
	/// <summary>
	/// Shared by every button, so it holds whichever button last saw an enter or exit.
	/// </summary>
	public static bool insideMineTrigger;

	public bool pushed;
	SpriteRenderer sr;
	public Color overrideColor;
	Color activeColor;

	private AudioSource audio;

	public AudioClip activated;
	public AudioClip deactivated;

	void Start()
	{
		sr = GetComponent<SpriteRenderer> ();
		audio = GetComponent<AudioSource> ();
		// An unset override colour, all zeros, falls back to a fixed default active colour.
		if (overrideColor == new Color32(0, 0, 0, 0)) {
			activeColor = new Color32 (0, 255, 107, 255);
		}
		else {
			activeColor = overrideColor;
		}
	}

	void Update()
	{
		if (pushed) {
			// Eases toward the target at 10 × deltaTime per frame instead of switching at once.
			sr.color = Color.Lerp (sr.color, activeColor, Time.deltaTime * 10);
		} else {
			sr.color = Color.Lerp (sr.color, new Color32(255, 255, 255, 255), Time.deltaTime * 10);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && col.gameObject.layer != LayerMask.NameToLayer ("Animals") && col.gameObject.tag != "Fluffball" && !col.isTrigger) {
			insideMineTrigger = true;
			pushed = true;
			audio.clip = activated;
			audio.volume = 0.8f;
			audio.Play ();
		}
	}

	void OnTriggerStay2D(Collider2D col)
	{
		// Re-asserts pushed every physics step, so if one of two objects leaves, the remaining one
		// presses the button again, silently.
		if (col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && col.gameObject.layer != LayerMask.NameToLayer ("Animals") && col.gameObject.tag != "Fluffball" && !col.isTrigger) {
			pushed = true;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		// Objects on the Box layer also release the button on exit, even if the first test rejects
		// them.
		if ((col.gameObject.layer != LayerMask.NameToLayer ("IgnoreCollision") && col.gameObject.layer != LayerMask.NameToLayer ("Animals") && col.gameObject.tag != "Fluffball" && !col.isTrigger) || (col.gameObject.layer == LayerMask.NameToLayer("Box"))) {
			audio.clip = deactivated;
			audio.volume = 0.2f;
			audio.Play ();

			insideMineTrigger = false;
			pushed = false;
		}
	}
}
