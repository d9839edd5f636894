/*
 * Broadcasts its PushGroundButton's overrideColor through the static SwitchStepped event each time
 * the player enters its trigger; the balls and listener use it to paint and count.
 */
using UnityEngine;

public class ColorButtonSwitch : MonoBehaviour {

    public delegate void SwitchSteppedEventHandler(Color color);
    public static event SwitchSteppedEventHandler SwitchStepped;
    Color color;

    void Start()
    {
        color = GetComponent<PushGroundButton>().overrideColor;
    }

	void OnTriggerEnter2D (Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            OnSwitchStepped(color);
        }
	}

    void OnSwitchStepped(Color color)
    {
        if (SwitchStepped != null)
        {
            SwitchStepped(color);
        }
    }
}
