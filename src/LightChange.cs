/*
 * A trigger that toggles between two states each time the player enters. One entry advances
 * CanvasesController and tints the listed sprites to colorsToColorTo; the next goes back a canvas
 * and restores the colors captured in Start. Each time, the matching fix object is enabled and the
 * other disabled, and re-entries within 0.33 s are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightChange : MonoBehaviour
{

    /// <summary>
    /// Filled in Start from each sprite's SpriteRenderer, indexed like spritesToColor.
    /// </summary>
    private Color[] previousColors;
    public GameObject[] spritesToColor;
    public Color[] colorsToColorTo;

    private bool canChange = true;

    /// <summary>
    /// True means the next player entry moves forward a canvas; it flips after every accepted
    /// entry.
    /// </summary>
    private bool nextCanvas = true;
    public GameObject nextCanvasFix;
    public GameObject prevCanvasFix;
    

    void Start()
    {
        previousColors = new Color[spritesToColor.Length];
        for (int i = 0; i < spritesToColor.Length; i++)
        {
            previousColors[i] = spritesToColor[i].GetComponent<SpriteRenderer>().color;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player" && canChange)
        {
            print("Current canvas, by canvas controller: " + CanvasesController.currentCanvas);
            if(nextCanvas)
            {
                nextCanvasFix.SetActive(true);
                prevCanvasFix.SetActive(false);

                CanvasesController.NextCanvas();
                ColorSprites(colorsToColorTo);

            }
            else
            {
                prevCanvasFix.SetActive(true);
                nextCanvasFix.SetActive(false);

                CanvasesController.PreviousCanvas();
                ColorSprites(previousColors);
            }
            nextCanvas = !nextCanvas;
            canChange = false;
            StartCoroutine(Reset());
        }
    }


    IEnumerator Reset()
    {
        yield return new WaitForSeconds(0.33f);
        canChange = true;
        
    }
    
    /// <summary>
    /// desiredColors is indexed by sprite position, so it needs at least as many entries as
    /// spritesToColor.
    /// </summary>
    void ColorSprites(Color[] desiredColors)
    {
        
        for (int i = 0; i < spritesToColor.Length; i++)
        {
            
            CustomLerp cl = new CustomLerp();
            cl.LerpColor(spritesToColor[i], desiredColors[i], 2);

            
        }
    }
}
