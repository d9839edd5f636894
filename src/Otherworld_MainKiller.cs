using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Otherworld_MainKiller : MonoBehaviour
{

    public static bool moveKiller;

    
    public float speed;
    public GameObject ply;
    private int act;

    private bool playAudioOnce = false;
    public AudioSource otherworldMusic;

  

    void Start()
    {

        if (SceneManager.GetActiveScene().name == "ACT I - Otherworld")
        {
            act = 1;
        }

        if (SceneManager.GetActiveScene().name == "ACT II - Otherworld")
        {
            act = 2;
        }

        // In any other scene act stays 0, so neither check matches and the else branch runs
        // without moving the object.
        if ((act == 1 && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel1") != 1) )
        {
            gameObject.SetActive(false);
        }
        else if((act == 2 && PlayerPrefs.GetFloat("NePustajIntroAnimacijuOtherworldLevel2") != 1))
        {
            gameObject.SetActive(false);
        }
        else
        {

            moveKiller = false;
            if (act == 1)
            {
                transform.position = ply.transform.position - new Vector3(3.5f, 0, 0);
            }

            if (act == 2)
            {
                StartCoroutine(SetUpPosOtherworld2());
            }

        }

        // A speed left at 0 falls back to 0.03 units per physics step.
        if (speed == 0)
        {
            speed = 0.03f;
        }

    }


    IEnumerator SetUpPosOtherworld2()
    {
        // Waits 0.1 seconds before reading the player's position, then places the object 3.9 units
        // to the player's right.
        yield return new WaitForSeconds(0.1f);
        this.transform.position = ply.transform.position + new Vector3(3.9f, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {


        // Nothing here clears the flag, so once set the movement keeps going.
        if (Input.anyKeyDown || Input.GetAxis("Horizontal") != 0)
        {
            moveKiller = true;
        }

    }

    void FixedUpdate()
    {
        if (moveKiller)
        {
            transform.position += new Vector3(speed, 0, 0);
        }

        // Only y follows the camera. The x and z values are kept.
        transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z);

        
    }

}
