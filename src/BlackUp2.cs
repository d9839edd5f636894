using UnityEngine;

public class BlackUp2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Sets the player's blackUp2 animator flag the first time the player enters; nothing here
    /// clears it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<Animator>().SetBool("blackUp2", true);
        }
    }
}
