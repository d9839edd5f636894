/*
 * Starts two endless ping-pong tweens every 0.8 seconds: this object scales by 1.2 while its
 * parent bobs up 0.1 units.
 */
using UnityEngine;

public class Batfuck_eye : MonoBehaviour {
	
	void Start () {
		iTween.ScaleBy (gameObject, iTween.Hash ("amount", new Vector3 (1.2f, 1.2f, 1.2f), "time",0.8f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveBy (gameObject.transform.parent.gameObject, iTween.Hash ("y",0.1f,"time",0.8f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInQuad));
	}
}
