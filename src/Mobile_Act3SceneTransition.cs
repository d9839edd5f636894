/*
 * On player contact, this hides itself in the "ACT III - Hotel" scene; in any other scene it saves
 * its own position as the checkpoint and loads level 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mobile_Act3SceneTransition : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name == "ACT III - Hotel")
            {
                gameObject.SetActive(false);
            }
            else
            {
                // The position is saved before the load so that it is stored before the scene
                // changes.
                Checkpoint.SetPositionInPrefs(transform.position.x,transform.position.y,transform.position.z);
                LevelLoader.Load(10);
            }
        }
    }
}
