/*
 * Spawns a clone of the arrow prefab every delay seconds while canSpawn is set. Each clone is made
 * a child of this spawner and grown from zero scale to its prefab scale over two seconds. It is
 * then set up as an arrow (speed, lifespan, gravity, sound) or, when bombica is set, as a
 * BombicaBehaviour with speed and axis.
 */
using UnityEngine;
using System.Collections;

public class ArrowGenerator : MonoBehaviour
{

    public GameObject arrow;
    public bool bombica;

    public float delay;
    public float moveSpeed;
    public float arrowLifespan;
    public float arrowGravityScale = 0.2f;

    float rotationZ;

    Vector3 arrowOriginalSize;

    public bool canSpawn;
    public bool y;
    void OnEnable()
    {
        // Spawning is off after each enable until canSpawn is set elsewhere.
        canSpawn = false;
        StartCoroutine(SpawnArrow());
        rotationZ = transform.rotation.eulerAngles.z;
    }

    IEnumerator SpawnArrow()
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            if (!canSpawn)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                GameObject arrowTemp = Instantiate(arrow, transform.position, Quaternion.Euler(new Vector3(0, 0, rotationZ)));
                // Captured before zeroing so iTween has a size to grow back to.
                arrowOriginalSize = arrowTemp.transform.localScale;
                arrowTemp.transform.localScale = new Vector3(0, 0, 0);
                arrowTemp.transform.parent = transform;
                iTween.ScaleTo(arrowTemp, arrowOriginalSize, 2);
                if (!bombica)
                {
                    GetComponent<AudioSource>().Play();
                    arrowTemp.GetComponent<ArrowMovement>().speed = moveSpeed;
                    arrowTemp.GetComponent<ArrowMovement>().lifespan = arrowLifespan;
                    arrowTemp.GetComponent<Rigidbody2D>().gravityScale = arrowGravityScale;
                }
                else
                {
                    arrowTemp.GetComponent<BombicaBehaviour>().moveSpeed = moveSpeed;
                    arrowTemp.GetComponent<BombicaBehaviour>().y = y;
                }
               
            }
        }
    }
}
