/*
 * Disables itself unless the intro-skip preference is 1. Otherwise it starts five units below ply,
 * and once any key is pressed or moveKiller is set elsewhere, it rises by speed each physics step
 * while following the main camera's x.
 */
using UnityEngine;

public class Otherworld3_Killer : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if (PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel3") != 1) {
            gameObject.SetActive(false);
            return;
        }
        // A speed of zero falls back to 0.03.
        if(speed == 0) {
            speed = 0.03f;
        }
        

        transform.position = ply.transform.position - new Vector3(0, 5, 0);

        moveKiller = false;
    }
    public static bool moveKiller;
    public float speed;
    public GameObject ply;
    void Update() {
        if (Input.anyKeyDown) {
            moveKiller = true;
        }
    }
	void FixedUpdate () {
        if (moveKiller) {
            transform.position += new Vector3(0, speed, 0f);

        }

        transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y, transform.position.z);
	}
}
