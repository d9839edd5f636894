/*
 * Plays a one-time flower cutscene when the player first enters this trigger. Player movement is
 * locked, then the butterfly animator and the flower animator are started by setting their "speed"
 * to 1. The title object's NaslovBehavior is told to fade in, and butterfly prefabs are spawned
 * until a timer unlocks the player. Each coroutine starts the next one, and createButterflies is
 * the shared flag that ends the spawning loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

[AddComponentMenu("Scripts/ACT I/Interphase/Environment/BigAssFlowerBehavior")]
public class BigAssFlowerBehavior : MonoBehaviour {
    Animator selfAnim;
    Animator butterflyAnim;
    public GameObject butterfly;
    public GameObject FlyingButterfliesPrefab;
    private bool createButterflies;
    public GameObject Naslov;


    // Use this for initialization
    void Start () {
        selfAnim = GetComponent<Animator>();
        butterflyAnim = butterfly.GetComponent<Animator>();
        createButterflies = true;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Set on the first player contact, so the cutscene runs only once for each instance of this
    /// component.
    /// </summary>
    private bool used;

    void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "Player" && !used) {
            PlayerBehaviour.canPlyMove = false;
            used = true;
            StartCoroutine(BeginButterflyAnimation());
        }
    }

    /// <summary>
    /// Re-schedules itself every 0.15 s until createButterflies goes false, so about 4.5 s of
    /// spawning gives roughly 30 butterfly prefabs.
    /// </summary>
    IEnumerator InstantiateButterflies() {
        yield return new WaitForSeconds(.15f);
        if (createButterflies) {
            // Each butterfly spawns 0.3 units to the left of the flower, with the flower's
            // rotation.
            Instantiate(FlyingButterfliesPrefab, transform.position - new Vector3(.3f, 0, 0), transform.rotation);
            StartCoroutine(InstantiateButterflies());
        }
    }

    IEnumerator BeginButterflyAnimation() {
        yield return new WaitForSeconds(.5f);
        butterflyAnim.SetFloat("speed", 1);
        StartCoroutine(BeginAnimation());
    }

    IEnumerator StartInstantiating() {
        yield return new WaitForSeconds(1.5F);
        StartCoroutine(InstantiateButterflies());
        Naslov.GetComponent<NaslovBehavior>().fadeIn = true;
    }

    /// <summary>
    /// Counting from the trigger: the butterfly animates at 0.5 s and the flower at 1.5 s. Spawning
    /// and the title fade begin at 3.0 s, with the first prefab at 3.15 s. LetPlayerMove ends
    /// spawning and frees the player at 7.5 s.
    /// </summary>
    IEnumerator BeginAnimation() {
        yield return new WaitForSeconds(1f);
        selfAnim.SetFloat("speed", 1f);
        StartCoroutine(LetPlayerMove());
        StartCoroutine(StartInstantiating());
    }

    IEnumerator LetPlayerMove() {
        yield return new WaitForSeconds(6);
        // The flag is cleared before the player is unlocked, so the next InstantiateButterflies
        // tick finds it false and ends the chain without spawning.
        createButterflies = false;
        PlayerBehaviour.canPlyMove = true;
    }
}
