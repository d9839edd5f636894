/*
 * Wanders this object inside the box between min and max. Start drops it at a random point there
 * and launches MoveHope. After a 0.8–1.5 s pause, MoveHope tweens position, scale and rotation
 * toward a new random point, then starts a fresh copy of itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LoadingHopeRandomMovement : MonoBehaviour {

    public Vector3 min;
    public Vector3 max;
    private Vector3 destination = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
        StartCoroutine(MoveHope());
    }

    // Update is called once per frame
    void Update () {


    }

    IEnumerator MoveHope()
    {
        yield return new WaitForSeconds(Random.Range(0.8f, 1.5f));

        destination = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
        iTween.MoveTo(gameObject, destination, 30.0f);


        float scale = Random.Range(0.7f, 1f);
        iTween.ScaleTo(gameObject, new Vector3(scale, scale, 1), 2f);

        Vector3 diff = destination - transform.position;
        diff.Normalize();
        // For example, a target straight above gives diff (0,1,0), so Atan2 is 90° and the
        // rotation is 270°. The +180 points local negative x at the target, and a zero diff yields
        // 180°.
        float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        Vector3 desiredRotation = new Vector3(0,0, rot_z+180);
        iTween.RotateTo(gameObject, desiredRotation, 2);


        StartCoroutine(MoveHope());
    }






}
