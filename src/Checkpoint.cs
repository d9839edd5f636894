/*
 * Records a checkpoint when the player or a balloon enters its trigger. It saves this object's
 * position as the respawn point in PlayerPrefs, flags its name as reached, and fades in its song
 * and effect if they are not already playing. The player path also switches the background canvas,
 * and it saves the start gravity when the player can invert gravity. For any collider entering,
 * the name is added once to Custom_SaveLoad's unlocked list and saved, and certain named
 * checkpoints clear balloon or eye prefs.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    /// <summary>
    /// Cached in Start, so moving the checkpoint afterwards does not change the saved respawn
    /// point.
    /// </summary>
    Vector3 pos;
    public AudioSource songToPlay;
    public float songVolume;
    public AudioSource effectToPlay;
    public float effectVolume;
    public float startGravity;
    [Header("Ovde ubaci canvas koji treba da bude prikazan u pozadini")]
    public int indexOfCanvas;
    [Header("Ovde ubacujes sledeci Checkpoint - Za svrhe preskakanja puzzla do sledeceg checkpointa")]
    bool nextCheckpointEnabled;
    public GameObject nextCheckpoint;
    public GameObject balloon;

    // Use this for initialization
    void Start()
    {
        pos = transform.position;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {

            CanvasesController.SetCanvas(indexOfCanvas);

            // A per-checkpoint key named after this GameObject; 1 marks it as reached.
            if (PlayerPrefs.GetFloat("" + gameObject.name) != 1)
            {
                PlayerPrefs.SetFloat("" + gameObject.name, 1);
            }

            // The old coordinates are deleted before the new ones are written, so the three keys
            // always describe the latest checkpoint touched.
            CheckpointsGeneral.ClearCheckPoints();
            SetPositionInPrefs(pos.x, pos.y, pos.z);
            if (songToPlay != null)
            {
                if (!songToPlay.isPlaying)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(1, "in", songToPlay));
                }
            }
            if (effectToPlay != null)
            {
                if (!effectToPlay.isPlaying)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(1, "in", effectToPlay));
                }
            }


            // Gravity is only saved for a player that can invert gravity, so otherwise the earlier
            // stored gravity stays.
            if (col.gameObject.GetComponent<PlayerBehaviour>().canInvertGravity)
                SetGravityInPrefs(startGravity);
        }
        if (col.gameObject.tag == "Balloon")
        {
            if (PlayerPrefs.GetFloat("" + gameObject.name) != 1)
            {
                PlayerPrefs.SetFloat("" + gameObject.name, 1);
            }



            CheckpointsGeneral.ClearCheckPoints();
            SetPositionInPrefs(pos.x, pos.y, pos.z);
            nextCheckpointEnabled = true;
            if (songToPlay != null)
            {
                if (!songToPlay.isPlaying)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(1, "in", songToPlay));
                }
            }
            if (effectToPlay != null)
            {
                if (!effectToPlay.isPlaying)
                {
                    StartCoroutine(AudioAutoFade.FadeAudio(1, "in", effectToPlay));
                }
            }
        }
        // This block runs for every collider that enters, not only the player or a balloon. The
        // linear scan keeps a name from being added twice, and the save happens only when the name
        // is new.
        bool checkIfWasntUnlocked = true;    
        foreach(string unlockedName in Custom_SaveLoad.unlockedCheckpoints)
        {
            if (unlockedName == this.name)
            {
                checkIfWasntUnlocked = false;
                break;
            }
        }

        if (checkIfWasntUnlocked)
        {
            Custom_SaveLoad.unlockedCheckpoints.Add(this.name);
            Custom_SaveLoad.SaveData();
        }

      
        // These checks also run for every collider that enters: for the listed checkpoints the
        // referenced balloon is destroyed and the BalloonListensCheckpoints pref is set to 0.
        if(name == "actIII_cp17" || name == "actIII_cp18" || name == "actIII_cp19" || name == "actIII_cp20" || name == "actIII_cp21" || name == "actIII_cp22" || name == "actIII_cp23")
        {
          
           Destroy(balloon);
           PlayerPrefs.SetFloat("BalloonListensCheckpoints", 0);
            
          
        }
         if(name == "actII_cp6")
        {
            PlayerPrefs.SetInt("killedEye", 0);
        }
       
    }
    

    /// <summary>
    /// Writes under the same keys that CheckpointsGeneral.GetPositionFromPrefs reads and
    /// ClearCheckPoints deletes.
    /// </summary>
    public static void SetPositionInPrefs(float x, float y, float z)
    {
        PlayerPrefs.SetFloat("checkpointX", x);
        PlayerPrefs.SetFloat("checkpointY", y);
        PlayerPrefs.SetFloat("checkpointZ", z);
    }

    /// <summary>
    /// Read back by CheckpointsGeneral.GetGravityFromPrefs.
    /// </summary>
    public static void SetGravityInPrefs(float gravity)
    {
        PlayerPrefs.SetFloat("checkpointGravity", gravity);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
