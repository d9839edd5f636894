/*
 * On start, optionally runs two endless ping-pong iTween loops on the object. One moves between
 * its placed position and a point offset by a random amount on x and y; the other scales between
 * scaleTo and its placed scale.
 */
using UnityEngine;
using System.Collections;

public class DoorDecorMovement : MonoBehaviour {
	public bool tweenPosition;
	public float maximumOffsetX;
	public float minimumOffsetX;
	public float maximumOffsetY;
	public float minimumOffsetY;
	public float positionSpeed;
	private Hashtable hashPos;
	private float randomX;
	private float randomY;
	private Vector3 position;
	public bool tweenScale;
	public Vector3 scaleTo;
	public float scaleSpeed;
	private Hashtable hashScale;

	// Use this for initialization
	void Start () {
		if(tweenPosition) {
			//Setting It Up For Tweening Position
			randomX = Random.Range(minimumOffsetX, maximumOffsetX);
			randomY = Random.Range(minimumOffsetY, maximumOffsetY);
			position = new Vector3(this.transform.position.x + randomX, this.transform.position.y + randomY, 
			                       this.transform.position.z);
			
			hashPos = new Hashtable();
			hashPos.Add("position", position);
			// Uses speed rather than time, so a longer random offset gives a longer loop.
			hashPos.Add("speed", positionSpeed);
			hashPos.Add("looptype", iTween.LoopType.pingPong);
			hashPos.Add("easetype", iTween.EaseType.linear);
			
			//starting the tween:
			iTween.MoveFrom(this.gameObject, hashPos);
		}
		
		if(tweenScale) {
			//Setting It Up For Scale Tween
			hashScale = new Hashtable();
			// scaleTo is an absolute scale, not an offset from the current one.
			hashScale.Add("scale", scaleTo);
			hashScale.Add("speed", scaleSpeed);
			hashScale.Add("looptype", iTween.LoopType.pingPong);
			hashScale.Add("easetype", iTween.EaseType.linear);
			
			//starting the tween:
			iTween.ScaleFrom(this.gameObject, hashScale);
		}
	}
}
