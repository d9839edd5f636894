/*
 * Keeps this object on the hope light each frame and turns it relative to the player. With
 * ignoreRotation it rotates on Z every Update. Otherwise LateUpdate mirrors it on Y, using a 0.4
 * offset that makes the flip lag behind crossing the player.
 */
using UnityEngine;
using GAF.Core;

public class SetPosToHopeLight : MonoBehaviour {

	public bool ignoreRotation;
	public Vector3 rotationIfIgnored;
	public GameObject hopeLight,ply;
	GAFBakedMovieClip clip;
	/// <summary>
	/// offset is never added to the position; it only shifts the x compared in LateUpdate.
	/// </summary>
	Vector3 posWithoutOffset,offset = Vector3.zero;

	void Start () {
		clip = GetComponent<GAFBakedMovieClip>();
		if (ignoreRotation) {
			transform.rotation = Quaternion.Euler(rotationIfIgnored);
		}

		if (rotationIfIgnored.y == 0) {
			offset = new Vector3(-0.4f,0.4f,0);
		} else {
			offset = new Vector3(0.4f,0.4f,0);
		}
	}

	void Update () {
		transform.position = hopeLight.transform.position;
		if (ignoreRotation) {
			Vector3 direction = ply.transform.position - transform.position;
			direction.Normalize();
			// rotZ + 180 points the object away from the player. Example: a player directly to the
			// right gives direction (1,0), atan2 0 and rotZ 180.
			float rotZ = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
			transform.rotation = Quaternion.Euler (0f, 0f, rotZ+180);
		}
	}

	void LateUpdate() {
		posWithoutOffset = transform.position - offset;
		if (!ignoreRotation) {
			// Since position equals the hope light's, with offset (-0.4, 0.4) the flip needs the
			// light more than 0.4 left of the player. Flipping back needs it 0.4 right of the
			// player, leaving a 0.8-unit band with no change.
			if (posWithoutOffset.x - ply.transform.position.x >= 0) {
				transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
				offset = new Vector3(-0.4f,0.4f,0);
			} else if (!ignoreRotation) {
				transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
				offset = new Vector3(0.4f,0.4f,0);
			}
		}
	}

}
