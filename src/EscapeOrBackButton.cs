/*
 * Caches its Image at Start and holds the escape and back sprites; nothing here swaps them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EscapeOrBackButton : MonoBehaviour {
	public Sprite escape;
	public Sprite back;
	private Image img;

	void Start () {
		img = GetComponent<Image> ();
	}
}
