/*
 * Starts a looping back-and-forth tween on each enable. The platform moves by offset along x, y or
 * both from wherever it stands at that moment, after an optional startDelay.
 */
using UnityEngine;
using System.Collections;

public class PlatformRandomMovement : MonoBehaviour
{
	public bool movingX;
	public bool movingY;
	public float offset;
	public float speed;
	public float startDelay;

	private Vector3 targetPosY, targetPosX;
	private Rigidbody2D rb;

	void OnEnable()
	{
		if (movingX) {
			targetPosX = transform.position + new Vector3 (offset, 0, 0);
			StartCoroutine (MoveX ());
		}
		if (movingY) {
			targetPosY = transform.position + new Vector3 (0, offset, 0);
			StartCoroutine (MoveY ());
		}
	}

	IEnumerator MoveX()
	{
		if (startDelay == 0f) {
			yield return new WaitForSeconds (0);
		} else {
			yield return new WaitForSeconds (startDelay);
		}
		// The tween's duration in seconds comes from speed, so a larger value moves the platform
		// more slowly. pingPong returns it to the start and repeats with no end.
		iTween.MoveTo (gameObject, iTween.Hash ("position", targetPosX, "time", speed, "easetype", iTween.EaseType.easeInOutQuad, "looptype", iTween.LoopType.pingPong));
	}
	IEnumerator MoveY()
	{
		if (startDelay == 0f) {
			yield return new WaitForSeconds (0);
		} else {
			yield return new WaitForSeconds (startDelay);
		}
		iTween.MoveTo (gameObject, iTween.Hash ("position", targetPosY, "time", speed, "easetype", iTween.EaseType.easeInOutQuad, "looptype", iTween.LoopType.pingPong));
	}
}
