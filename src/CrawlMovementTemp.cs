using UnityEngine;

public class CrawlMovementTemp : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Crawl speed is set from animation events on a PlayerBehaviour on the same object.
    /// </summary>
    public void Move ()
    {
        GetComponent<PlayerBehaviour> ().moveSpeed = 10f;
    }

    public void DontMove ()
    {
        GetComponent<PlayerBehaviour> ().moveSpeed = 0f;
    }

}
