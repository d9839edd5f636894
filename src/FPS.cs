/*
 * Sets Screen.sleepTimeout to -1, which keeps the screen awake.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
    float deltaTime = 0.0f;
    void Start()
    {
        Screen.sleepTimeout = -1;
    }
 
    void Update()
    {
       
    }

}
