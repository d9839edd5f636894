/*
 * Drives a laser made of a body with beam and ball children. Fire, while canFire is set, tints the
 * body red, scales the beam and ball up to their captured full sizes and makes them opaque white.
 * After duration seconds it tints the body green and shrinks and fades them back to zero. All
 * animation runs through iTween tweens on the children found by index in OnEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserController : MonoBehaviour
{
    GameObject laserBody, laserBeam, laserBall;
    bool powered;
    SpriteRenderer spr;
    /// <summary>
    /// transparent keeps white's colour channels with alpha 0, so fading between it and white
    /// changes only opacity.
    /// </summary>
    Color32 red = new Color32(184, 77, 77, 255);
    Color32 green = new Color32(120, 184, 77, 255);
    Color32 white = new Color32(255, 255, 255, 255);
    Color32 transparent = new Color32(255, 255, 255, 0);
    Vector3 laserBallFullScale, laserBeamFullScale;

    public float rotation;
    public float duration;
    public float delay;
    float originalAngle;
    public bool loop;

    public bool canFire = true;

    void OnEnable()
    {
        // The hierarchy is read by position: child 0 of this object is the body, and the body's
        // children 0 and 1 are the beam and the ball.
        laserBody = transform.GetChild(0).gameObject;
        laserBeam = laserBody.transform.GetChild(0).gameObject;
        laserBall = laserBody.transform.GetChild(1).gameObject;

        // Full scales are captured on the first enable, before zeroing, so the beam starts hidden
        // and power-on can restore it.
        if (laserBeamFullScale == Vector3.zero)
        {
            laserBallFullScale = laserBall.transform.localScale;
            laserBeamFullScale = laserBeam.transform.localScale;
        }

        laserBall.transform.localScale = new Vector3(0,0,0);
        laserBeam.transform.localScale = new Vector3 (0,0,0);

        originalAngle = transform.rotation.z;
    }

    void ColorPowerOn()
    {
        iTween.ColorTo(laserBody, red, 0.3f);   
    }

    void ColorPowerOff()
    {   
        iTween.ColorTo(laserBody, green, 0.3f);
    }

    void AnimationsPowerOn()
    {
        iTween.ScaleTo(laserBall, laserBallFullScale, 0.1f);
        iTween.ScaleTo(laserBeam, laserBeamFullScale, 0.1f);

        // Colour tweens take 0.05 s against 0.1 s for scaling, so the parts are opaque before they
        // reach full size.
        iTween.ColorTo(laserBall, white, 0.05f);
        iTween.ColorTo(laserBeam, white, 0.05f);
    }

    void AnimationsPowerOff()
    {
        iTween.ScaleTo(laserBall, new Vector3(0,0,0), 0.1f);
        iTween.ScaleTo(laserBeam, new Vector3(0,0,0), 0.1f);

        iTween.ColorTo(laserBall, transparent, 0.05f);
        iTween.ColorTo(laserBeam, transparent, 0.05f);
    }

    void Update()
    {
    }

    void RotationControl()
    {
        if(powered) {
            iTween.RotateTo(gameObject, new Vector3(0,0,rotation), duration);
        }
        else {
            iTween.RotateTo(gameObject, new Vector3(0,0,originalAngle), duration);
        }
    }

    public void Fire()
    {
        if(canFire) {
        powered = true;
        ColorPowerOn();
        AnimationsPowerOn();
        // Each call starts its own StopFiring, so repeated Fire calls each power the laser off
        // duration seconds after that call.
        StartCoroutine(StopFiring());
        }
    }

    IEnumerator StopFiring()
    {
        yield return new WaitForSeconds(duration);
            ColorPowerOff();
            AnimationsPowerOff();
            powered = false;
    }
}
