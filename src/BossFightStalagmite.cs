using UnityEngine;

public class BossFightStalagmite : MonoBehaviour {


	//gravity -1 for transitoion script
	public int gravity;
	Rigidbody2D rb;
	public float speed;
	bool moveBySpeed;

	public bool canHarmBoss;

	void Start () {
		canHarmBoss = false;
		rb = GetComponent<Rigidbody2D>();
		if (gravity == -1) {
			rb.gravityScale = -0.2f;
		}
	}

	void DestroyStalagmiteCallback(GAFInternal.Core.IGAFMovieClip _clip)
	{
		Destroy (gameObject);
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		//stop on the boss platform and play destroy animation if it can't harm the boss
		if (col.gameObject.tag == "BossPlatform") {
			rb.isKinematic = true;
			// Stalagmites that passed a portal stop on the platform without breaking.
			if (!canHarmBoss) {
				canHarmBoss = false;
				GetComponentInChildren<GAF.Core.GAFMovieClip>().setSequence ("Destroy", true);
				GetComponentInChildren<GAF.Core.GAFMovieClip>().on_stop_play += DestroyStalagmiteCallback;
			}

		}

		//once touches portal, swap to static body so position can be managed
		//when touched GAF anim, no harming
		if (col.gameObject.tag == "PortalHandheld" && GetComponentInChildren<GAF.Core.GAFMovieClip>().getCurrentSequenceIndex() !=1) {
			rb.bodyType = RigidbodyType2D.Static;
			moveBySpeed = true;
			canHarmBoss = true;
		}
	}

	void FixedUpdate()
	{
		//move rocks that have moved into portal
		if (moveBySpeed && gravity > 0) {
			// Fixed step, so the speed field is not used; 0.08 units per physics step.
			transform.position += new Vector3 (0, 0.08f, 0);
		}

		//move down
		if (moveBySpeed && gravity < 0) {
			transform.position += new Vector3 (0, -0.08f, 0);
		}
	}

}
