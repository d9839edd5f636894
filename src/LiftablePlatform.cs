/*
 * Lifts a platform while the WindTurbine on propeller is enabled, moving it kinematically up at
 * speed units per second until it passes offset above its start. When the turbine is disabled, it
 * hands the platform back to physics.
 */
using UnityEngine;

public class LiftablePlatform : MonoBehaviour {

    public GameObject propeller;
    public float offset;
    public float speed;
    WindTurbine propellerScript;
    Rigidbody2D rb;
    Vector3 targetPos;
    Vector3 targetPosStart;
    float startY;
    bool moveUp;

    // Use this for initialization
    void Start()
    {
        propellerScript = propeller.GetComponent<WindTurbine>();
        rb = GetComponent<Rigidbody2D>();
        targetPos = transform.position + new Vector3(0, offset, 0);
        targetPosStart = targetPos;
        startY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        if (!propellerScript.enabled)
        {
            rb.isKinematic = false;
            moveUp = false;
        }
        else 
        {
            rb.isKinematic = true;
            moveUp = true;
        }
        
    }

    void FixedUpdate()
    {
        if (moveUp)
        {
            // Checked before moving, so it can overshoot by up to one step; for example, speed 2
            // at 0.02 s steps gives 0.04.
            if (transform.position.y <= startY + offset)
            {
                targetPos = transform.position + new Vector3(0, 1, 0) * Time.deltaTime * speed;
                rb.MovePosition(targetPos);
            }
        }
    }
}
