/*
 * Loops two ping-pong tweens over 1.5 seconds: the object rotates to −30° on z and moves down 0.15
 * units.
 */
using UnityEngine;

public class Batfuck_wings : MonoBehaviour {
	
	void Start () {
		iTween.RotateTo (gameObject, iTween.Hash("z",-30,"time", 1.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
		iTween.MoveBy (gameObject, iTween.Hash ("y",-0.15f,"time",1.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad));
	}
}
