/*
 * On player contact, clears the saved checkpoints and loads the scene one build index after the
 * current one.
 */
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;
using UnityEngine.SceneManagement;

public class EndActI : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            CheckpointsGeneral.ClearCheckPoints();
            LevelLoader.Load(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
