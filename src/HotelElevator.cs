/*
 * Carries an elevator up one floor when the player, standing in its trigger, presses the action
 * button. While a ride is allowed and the player stays inside, the linked texts are shown. A press
 * tweens the elevator to the next floor, fades its audio in, plays the Moving clip and shows the
 * doors. When the tween ends, SetCanGoNextFloor reverses those steps and clears the static
 * nextFlorEnabled. No elevator can then ride again until that flag is set true, as every Start
 * does.
 */
using UnityEngine;
using GAF.Core;

public class HotelElevator : MonoBehaviour {
    public bool canGoToNextFloor;
    public Transform[] text;
    bool inTrigger;
    public GameObject[] floors;
    int currentFloor;
    AudioSource audio;
    public static bool nextFlorEnabled;
    bool moving;
    public GameObject elevatorDoors;
	// Use this for initialization
	void Start () {
        audio = GetComponent<AudioSource>();
        nextFlorEnabled = true;
        elevatorDoors.SetActive(false);
	}
    void OnEnable() {
        // Paired with the unsubscribe in OnDisable, so a disabled elevator ignores button presses.
        Button_Action.ActionButtonPressed += ElevatorAction;

    }
	void OnDisable() {
		Button_Action.ActionButtonPressed -= ElevatorAction;
	}

	void ElevatorAction()
	{

        if (inTrigger && canGoToNextFloor && nextFlorEnabled) {
            // currentFloor starts at 0, so the first ride targets floors[1].
            currentFloor++;
            // The oncomplete entries make iTween call SetCanGoNextFloor on this gameObject when
            // the move finishes.
            iTween.MoveTo(this.gameObject, iTween.Hash("position", floors[currentFloor].transform.position, "speed", 0.7f, "easetype", iTween.EaseType.easeInOutQuad, "oncomplete", "SetCanGoNextFloor", "oncompletetarget", gameObject));
            StartCoroutine(AudioAutoFade.FadeAudio(0.1f, "in",audio));
            canGoToNextFloor = false;
            moving = true;
            GetComponent<GAFMovieClip>().setSequence("Moving", true);
            elevatorDoors.SetActive(true);
        }
    }
	// Update is called once per frame
	void Update () {
		
	}
    void SetCanGoNextFloor() {
        canGoToNextFloor = true;
        nextFlorEnabled = false;
        moving = false;
        StartCoroutine(AudioAutoFade.FadeAudio(0.5f, "out", audio));
        GetComponent<GAFMovieClip>().setSequence("Stopping", true);
        elevatorDoors.SetActive(false);

    }
    void OnTriggerStay2D(Collider2D col) {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision") && canGoToNextFloor && !moving && nextFlorEnabled) {
            foreach (Transform t in text) {
                t.GetComponent<AnimalsShowText>().showText = true;
            }
            inTrigger = true;

        }
    }
    void OnTriggerExit2D(Collider2D col) {
        if (col.gameObject.tag == "Player" && col.gameObject.layer != LayerMask.NameToLayer("IgnoreCollision")) {
            foreach (Transform t in text) {
                t.GetComponent<AnimalsShowText>().showText = false;
            }
            inTrigger = false;

        }
    }
}
