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
        foreach (GameObject i in thorns)
        {
            thornScales[counter] = i.transform.localScale;
            i.transform.localScale = new Vector3(0, 0, 0);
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
    }

    void NextThorn()
    {
    }
}
