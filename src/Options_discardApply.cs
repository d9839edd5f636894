using UnityEngine;
using UnityEngine.EventSystems;

public class Options_discardApply : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	UnityEngine.UI.Image image;
	public UnityEngine.UI.Image other;
	public bool newGame;
	/// <summary>
	/// Static, so whichever button the pointer entered last sets it for all instances.
	/// </summary>
	public static bool isOver;

	// Use this for initialization
	void Start () {
		image = GetComponent<UnityEngine.UI.Image>();
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		isOver = true;
		image.enabled = true;
		other.enabled = false;
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		isOver = false;
		image.enabled = false;
		other.enabled = true;
	}

	// Update is called once per frame
	void Update () {
		// Only the highlighted one of the pair passes the click on, not both.
		if(isOver && image.enabled)
		{
			// The same click goes to the confirm dialog or, for newGame, to the fade.
			if(Input.GetMouseButtonDown(0) && !newGame)
			{
				GetComponentInParent<LoadCheckpoint_areyousure>().Clicked();
			}
			else if(Input.GetMouseButtonDown(0) && newGame)
			{
				GetComponentInParent<DumbFreakingFade>().Clicked();
			}
		}
	}
}
