/*
 * Lowers the object by speed per second once start is set, fading its sound in on the first moving
 * frame. It stops at y -58 with a fade-out and disables itself. Meanwhile it is eased down
 * whenever it sits at or above 7.5 units over ply.
 */
using UnityEngine;

public class BadassKillerSpikes : MonoBehaviour {

    public bool start;
    public float speed;
    public GameObject ply;
    private float forbidenPos;
    bool once;
    AudioSource sound;


	// Use this for initialization
	void Start () {
        sound = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        // Recomputed each frame so the cap follows ply; FixedUpdate uses the last value.
        forbidenPos = ply.transform.position.y + 7.5f;
        if (start)
        {
            transform.position -= new Vector3(0, speed * Time.deltaTime, 0);
            if (!once)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(1f, "in", sound));
                once = true;
            }
        }
        if (transform.position.y <= -58)
        {
            if (once)
            {
                StartCoroutine(AudioAutoFade.FadeAudio(1f, "out", sound));
                once = false;
            }
            start = false;
            this.enabled = false;
        }
	}

    void FixedUpdate()
    {
        
        if (transform.position.y >= forbidenPos)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, forbidenPos, transform.position.z), Time.deltaTime * 10);
        }
    }
}
