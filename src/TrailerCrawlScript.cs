using UnityEngine;

public class TrailerCrawlScript : MonoBehaviour {

	public GameObject ply;
	// Use this for initialization
	void Start ()
    {
	    // Puts the player straight into the crawl animation when the scene starts.
	    ply.GetComponent<Animator>().SetBool("crawling", true);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
