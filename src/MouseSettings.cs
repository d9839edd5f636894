/*
 * Shows or hides the system cursor once at start, according to mouseEnabled.
 */
using UnityEngine;

public class MouseSettings : MonoBehaviour {

	public bool mouseEnabled;

	void Start () {
		Cursor.visible = mouseEnabled;
	}
}
