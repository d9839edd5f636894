/*
 * On Player or Balloon entry, deactivates every object in turnOff and then activates every object
 * in turnOn, skipping null slots. An object listed in both ends up active.
 */
using UnityEngine;

public class BehavioursTurnOnOff : MonoBehaviour {
	public GameObject[] turnOff;
	public GameObject[] turnOn;

	void OnTriggerEnter2D(Collider2D collision) { 
		if (collision.tag == "Player" || collision.tag == "Balloon") {
			foreach (GameObject obj in turnOff) {
				if (obj == null)
					continue;
				
				if (obj.activeSelf)
					obj.SetActive (false);
			}

			foreach (GameObject obj in turnOn) {
				if (obj == null)
					continue;

				if (!obj.activeSelf)
					obj.SetActive (true);
			}
		}
	}
}
