/*
 * Trap that pulls the player to a centre point. On entry it disables the Otherworld_Camera
 * component, cross-fades to a Thrown animation and tweens the player toward centerPoint over six
 * seconds. Only when sideFacing is 1 does it rotate the player to 90° on Z.
 */
using UnityEngine;
using System.Collections;

public class SuckPlayerIn : MonoBehaviour {

	public GameObject centerPoint,ply,camera;
	Animator plyAnim;
	
	void Start () {
		plyAnim = ply.GetComponent<Animator>();
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.tag == "Player") {
			camera.GetComponent<Otherworld_Camera>().enabled = false;
			plyAnim.CrossFade("Thrown",0.1f);
			iTween.MoveTo(ply,centerPoint.transform.position,6f);
			if (ply.GetComponent<PlayerBehaviour>().sideFacing == 1) {
				iTween.RotateTo(ply,new Vector3(0,0,90f),2f);
			}
			// Death comes one second in, well before the six-second move finishes.
			StartCoroutine(KillPlayer());
		}
	}

	IEnumerator KillPlayer() {
		yield return new WaitForSeconds(1f);
		PlayerBehaviour.dead = true;
		ply.GetComponent<PlayerBehaviour>().Die();
	}

}
