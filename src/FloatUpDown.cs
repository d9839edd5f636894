/*
 * Bobs the object up and down on a sine wave above its starting height by advancing an angle, in
 * degrees, on every physics step.
 */
using UnityEngine;

public class FloatUpDown : MonoBehaviour
{
    public float amplitude;
    public float speed;
    protected float angle;
    protected float startHeight;
    protected float toRadians = Mathf.PI / 180.0f;


    // Use this for initialization
    void Start()
    {
        startHeight = transform.position.y;
    }

    void FixedUpdate()
    {

        angle += speed * Time.deltaTime;
        // The angle is wrapped back by a full turn once it passes 270, so it stays bounded and the
        // sine still continues smoothly.
        if (angle > (360.0f - 90.0f))
        {
            angle -= 360.0f;
        }

        // (1 + sin) / 2 maps the sine's -1..1 range onto 0..1, so y moves between startHeight and
        // startHeight + amplitude; z is always forced to 0.
        transform.position = new Vector3(
                                transform.position.x,
                                startHeight + amplitude * ((1.0f + Mathf.Sin(angle * toRadians)) / 2.0f),
                                0.0f);

    }
}
