/*
 * Crossfades two room sprites as the player passes through a trigger. Each Player entry flips
 * playerEnteredRoomInto. Update then pulls the sprites toward one of two states every frame: the
 * inside view, with roomTransitionInto transparent and roomTransitionFrom opaque, or the reverse.
 * An optional rain sound fades out while the player is inside.
 */
using UnityEngine;

public class RoomTransitioner : MonoBehaviour
{
    public GameObject roomTransitionInto;
    public GameObject roomTransitionFrom;
    SpriteRenderer roomIntoSprite;
    SpriteRenderer roomFromSprite;
    bool playerEnteredRoomInto = false;
	// Use this for initialization
	void Start ()
    {
        roomIntoSprite = roomTransitionInto.GetComponent<SpriteRenderer>();
        roomFromSprite = roomTransitionFrom.GetComponent<SpriteRenderer>();
	}
	
    void EnterRoomColorChange ()
    {
        // Lerp by deltaTime * TransitionSpeed closes a fraction of the gap each frame; with
        // TransitionSpeed 0 the colours never change.
        roomIntoSprite.color = Color.Lerp(roomIntoSprite.color, new Color32(255, 255, 255, 0), Time.deltaTime * TransitionSpeed);
        roomFromSprite.color = Color.Lerp(roomFromSprite.color, new Color32(255, 255, 255, 255), Time.deltaTime * TransitionSpeed);

        //change rain song
        if (rainSong != null)
        {
            rainSong.volume = Mathf.Lerp(rainSong.volume, 0f, Time.deltaTime * 0.9f);
        }
    }

    void ExitRoomColorChange ()
    {
        roomIntoSprite.color = Color.Lerp(roomIntoSprite.color, new Color32(255, 255, 255, 255), Time.deltaTime * TransitionSpeed);
        roomFromSprite.color = Color.Lerp(roomFromSprite.color, new Color32(255, 255, 255, 0), Time.deltaTime * TransitionSpeed);
    }

    void Update ()
    {
	    // One of the two fades runs on every frame, so the sprites keep being pushed toward the
	    // current state even after they arrive.
	    if (playerEnteredRoomInto)
        {
            EnterRoomColorChange();
        }
        else
        {
            ExitRoomColorChange();
        }
	}

    void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Only entries are counted, not exits, so passing through the trigger once switches
            // the state and passing again switches it back.
            if (playerEnteredRoomInto)
            {
                playerEnteredRoomInto = false;
            }
            else
            {
                playerEnteredRoomInto = true;
            }
        }
    }

    public float TransitionSpeed;

    public AudioSource rainSong;
}
