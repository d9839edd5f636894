using UnityEngine;

public class EndingEffectsController : MonoBehaviour {
    int counter = 0;
    public GameObject[] thorns;
    Vector3[] thornScales;

	// Use this for initialization
	void Start () {
        // Each thorn's scale is stored by index in the same order as thorns and then zeroed, ready
        // to be grown back later.
        thornScales = new Vector3[thorns.Length];
        foreach (GameObject thorn in thorns)
        {
            thornScales[counter] = thorn.transform.localScale;
            thorn.transform.localScale = new Vector3(0, 0, 0);
            counter++;
        }
        // The counter goes back to 0 so it can step through thornScales again.
        counter = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
            NextThorn();
    }

    // Grows the thorn at counter back to its stored scale; the tween's end calls this again for the next one.
    void NextThorn()
    {
        if (counter < thorns.Length)
        {
            iTween.ScaleTo(thorns[counter], iTween.Hash("scale", thornScales[counter], "time", 0.5f, "oncomplete", "NextThorn", "oncompletetarget", gameObject));
            counter++;
        }
    }
}
