/*
 * A gate that fades out and drops its collider while activated, or does the reverse when
 * invertUsage is set. Activation is read every frame from the PushGroundButton on activator and
 * from swa. The physics step then lerps the sprite's alpha toward 0 or 255 at Time.deltaTime ×
 * speed.
 */
using UnityEngine;

public class JapaneseGate : MonoBehaviour {

    public GameObject activator;
    PushGroundButton activatorScript;
    public SwitchActivator swa;
    SpriteRenderer selfRenderer;
    BoxCollider2D selfCollider;
    public float speed;
    bool activated;
    public bool invertUsage;

	// Use this for initialization
	void Start () {
        // Without an activator only swa drives the gate; with neither, activated stays false.
        if (activator != null)
        {
            activatorScript = activator.GetComponent<PushGroundButton>();
        }
        selfRenderer = GetComponent<SpriteRenderer>();
        selfCollider = GetComponent<BoxCollider2D>();
	}
	
	// Update is called once per frame
	void Update () {
        if (activatorScript != null)
        {
            if (activatorScript.pushed)
            {
                activated = true;
            }
            else
            {
                activated = false;
            }
        }
        // Checked after the button, so when both are assigned swa decides the state.
        if (swa != null)
        {
            if (swa.activated)
            {
                activated = true;
            }
            else
            {
                activated = false;
            }
        }
	}

    void FixedUpdate()
    {
        if (!invertUsage)
        {
            if (activated)
            {
                // The collider switches at once while the fade is gradual, so the gate is passable
                // before it is invisible.
                selfRenderer.color = Color.Lerp(selfRenderer.color, new Color32(255, 255, 255, 0), Time.deltaTime * speed);
                selfCollider.enabled = false;
            }
            else
            {
                selfRenderer.color = Color.Lerp(selfRenderer.color, new Color32(255, 255, 255, 255), Time.deltaTime * speed);
                selfCollider.enabled = true;
            }
        }
        else
        {
            if (activated)
            {
                selfRenderer.color = Color.Lerp(selfRenderer.color, new Color32(255, 255, 255, 255), Time.deltaTime * speed);
                selfCollider.enabled = true;
            }
            else 
            {
                selfRenderer.color = Color.Lerp(selfRenderer.color, new Color32(255, 255, 255, 0), Time.deltaTime * speed);
                selfCollider.enabled = false;
            }
                
        }
    }
}
