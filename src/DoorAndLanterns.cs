/*
 * When the linked SwitchActivator becomes activated, this moves the door 1.2 units up, or down
 * when close is set. The move takes time seconds and uses a bouncing ease through iTween. This
 * object's sound then plays, and this object is destroyed once that sound has stopped.
 */
using System.Collections;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/DoorAndLanterns")]
public class DoorAndLanterns : MonoBehaviour {

    public bool close;
    public GameObject door;
    public GameObject switchMechanic;
    private Vector3 smoothDampVel = Vector3.zero;
    SwitchActivator swa;
    Vector3 doorStartPos;
    Vector3 doorEndPos;
    bool once = true;
    AudioSource audio;

    public float time;

    Vector3 offset;

    bool waitForAudio;

    // Use this for initialization
    void Start () {
        swa = switchMechanic.GetComponent<SwitchActivator>();
        doorStartPos = door.transform.position;

        if (!close)
        {
            offset = new Vector3(0, 1.2f, 0);
        }else
        {
            offset = new Vector3(0, -1.2f, 0);
        }
        
        doorEndPos = door.transform.position + offset;
        audio = GetComponent<AudioSource>();

        // A time left at 0 in the Inspector falls back to a 3 second move.
        if (time == 0){
            time = 3;
        }

	}
	
	// Update is called once per frame
	void Update () {
        // once limits the tween and the sound to the first frame the switch is seen as active.
        if (swa.activated && once)
        {
            Hashtable MoveTable = new Hashtable();
            MoveTable.Add("amount", offset);
            MoveTable.Add("time", time);
            MoveTable.Add("easetype", iTween.EaseType.easeOutBounce);
            iTween.MoveBy(door, MoveTable);
            once = false;
            audio.Play();
            waitForAudio = true;
        }

        // Destruction follows the sound's length, not time, so a clip shorter than the move
        // removes this object before the door settles.
        if (waitForAudio && !audio.isPlaying)
        {
            DoorFinished();
        }
	}

    public void DoorFinished()
    {
        Destroy(this.gameObject);
    }
}
