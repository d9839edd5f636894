/*
 * When a collider tagged Player or Balloon leaves this trigger, calls CanvasesController to step
 * forward or back, then rescales the current canvas from the main camera's orthographic size.
 */
using UnityEngine;

public class LightChangeFix : MonoBehaviour {

    public int expectedCanvas;
    public bool nextCanvas;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "Balloon")
        {

            // If the controller already reports expectedCanvas, the exit does nothing.
            if (CanvasesController.currentCanvas != expectedCanvas)
            {
                if (nextCanvas)
                {
                    CanvasesController.NextCanvas();
                }
                else
                {
                    CanvasesController.PreviousCanvas();
                }

                CanvasesController.ScaleCurrentCanvas(Camera.main.orthographicSize, 1.0f);
            }
        }
    }
}
