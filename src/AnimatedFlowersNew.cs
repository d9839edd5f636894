/*
 * Open runs two 2.5 s quadratic-eased tweens at once: iTween calls ChangeColor with a value rising
 * from 0 to 1, and the object's scale is multiplied by 1.1 on each axis.
 */
using UnityEngine;

public class AnimatedFlowersNew : MonoBehaviour 
{
	public void Open()
	{
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 2.5f, "easetype", iTween.EaseType.easeInOutQuad, "onupdate", "ChangeColor", "onupdatetarget", gameObject));
		iTween.ScaleBy(gameObject, iTween.Hash("amount", new Vector3(1.1f, 1.1f, 1.1f), "time", 2.5f, "easetype", iTween.EaseType.easeInOutQuad));
    }

    private void ChangeColor(float c)
    {
        // The same value sets r, g and b with full alpha, so the tint goes from black to white.
        GetComponent<SpriteRenderer>().color = new Color(c, c, c, 1);
    }
}
