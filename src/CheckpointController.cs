/*
 * Runs a checkpoint picker with three acts, each a row of picture objects under act1, act2 and
 * act3 that scrolls sideways. Start pairs each picture by index with a marker under the matching
 * checkpoints object, copies the marker's world position into the picture's
 * CheckpointPositionHolder, and records each picture's starting anchoredPosition. FadeInMenu shows
 * one act from its first picture. Left and Right shift the whole row by 450 units with iTween and
 * move selectedCheckpoint. canMove is cleared during those tweens and restored by EnableControls.
 * FadeOutMenu waits for canMove, then restores the positions and hides the pictures.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CheckpointController : MonoBehaviour {

	public GameObject background;
	public GameObject act1; 
	public GameObject act2;
	public GameObject act3;
	private int selectedCheckpoint;
	private bool activatedMenu;
	private int activeAct;
	private bool increaseOnce;

	public GameObject act1checkpoints;
	public GameObject act2checkpoints;
	public GameObject act3checkpoints;

    /// <summary>
    /// Static copies of the act roots so the static UnlockAllCheckpoints can reach them.
    /// </summary>
    private static GameObject act1cpsS;
    private static GameObject act2cpsS;
    private static GameObject act3cpsS;

	/// <summary>
	/// Pictures are kept in child order, so selectedCheckpoint is an index into these lists.
	/// </summary>
	private List<GameObject> checkpointACTi = new List<GameObject> ();
	private List<GameObject> checkpointACTii = new List<GameObject> ();
	private List<GameObject> checkpointACTiii = new List<GameObject> ();
	/// <summary>
	/// Starting anchoredPositions, used to undo any scrolling when a menu opens or closes.
	/// </summary>
	private Vector3[] picPositions1;
	private Vector3[] picPositions2;
	private Vector3[] picPositions3;
	private bool canMove = true;

	public List<GameObject> positionsOfact1 = new List<GameObject> ();
	public List<GameObject> positionsOfact2 = new List<GameObject> ();
	public List<GameObject> positionsOfact3 = new List<GameObject> ();

	public LoadCheckpoint_areyousure areYouSure;

	private bool controlsEnabled;
	private bool gamepadLeft;
	private bool gamepadRight;

	private bool canPadRegister = true;
	private bool canExit = true;

    /// <summary>
    /// Works only after some instance's Start has set the static roots. With several instances, the
    /// last Start wins. Every child of each root must carry a CheckpointPositionHolder.
    /// </summary>
    public static void UnlockAllCheckpoints()
    {
        foreach(Transform child in act1cpsS.transform)
        {
            child.gameObject.GetComponent<CheckpointPositionHolder>().UnlockCheckpoint();
        }
        foreach (Transform child in act2cpsS.transform)
        {
            child.gameObject.GetComponent<CheckpointPositionHolder>().UnlockCheckpoint();
        }
        foreach (Transform child in act3cpsS.transform)
        {
            child.gameObject.GetComponent<CheckpointPositionHolder>().UnlockCheckpoint();
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

	void Start () 
	{
        act1cpsS = act1;
        act2cpsS = act2;
        act3cpsS = act3;
		foreach (Transform child1 in act1.transform)
		{
			checkpointACTi.Add(child1.gameObject);
		}

		foreach (Transform child2 in act1checkpoints.transform)
		{
			positionsOfact1.Add(child2.gameObject);
		}
		// Pairing is by index, so each act needs at least as many markers as pictures. Start
		// appends to the public list, so any entries already set in the inspector come first and
		// shift the pairing.
		for(int i =0; i < checkpointACTi.Count; i++)//filling the position
		{
			checkpointACTi[i].GetComponent<CheckpointPositionHolder>().position = positionsOfact1[i].transform.position;
		}



		foreach (Transform child1 in act2.transform)
		{
			checkpointACTii.Add(child1.gameObject);
		}
		
		foreach (Transform child2 in act2checkpoints.transform)
		{
			positionsOfact2.Add(child2.gameObject);
		}
		for(int i =0; i < checkpointACTii.Count; i++)//filling the position
		{
			checkpointACTii[i].GetComponent<CheckpointPositionHolder>().position = positionsOfact2[i].transform.position;
		}

		foreach (Transform child1 in act3.transform)
		{
			checkpointACTiii.Add(child1.gameObject);
		}
		
		foreach (Transform child2 in act3checkpoints.transform)
		{
			positionsOfact3.Add(child2.gameObject);
		}
		for(int i =0; i < checkpointACTiii.Count; i++)//filling the position
		{
			checkpointACTiii[i].GetComponent<CheckpointPositionHolder>().position = positionsOfact3[i].transform.position;
		}

		// Each array is sized to its act's picture count so it can be indexed in step with the
		// lists.
		picPositions1 = new Vector3[checkpointACTi.Count];
		picPositions2 = new Vector3[checkpointACTii.Count];
		picPositions3 = new Vector3[checkpointACTiii.Count];

		for(int i = 0; i<checkpointACTi.Count; i++)
		{
			// anchoredPosition is a Vector2, so it is stored with z = 0.
			picPositions1[i] = checkpointACTi[i].GetComponent<RectTransform>().anchoredPosition;
		}
		for(int i = 0; i<checkpointACTii.Count; i++)
			picPositions2[i] = checkpointACTii[i].GetComponent<RectTransform>().anchoredPosition;
		for(int i = 0; i<checkpointACTiii.Count; i++)
			picPositions3[i] = checkpointACTiii[i].GetComponent<RectTransform>().anchoredPosition;
	}

	/// <summary>
	/// Showing the previous picture moves every picture +450 in local x. At index 0 nothing moves.
	/// For example, with selection 2, the row shifts right and selection becomes 1. iTween calls
	/// EnableControls by name on this object when each tween completes, so that method can stay
	/// private.
	/// </summary>
	private void Left()
	{
	    if(activeAct == 1 && selectedCheckpoint != 0)
		{
			foreach(GameObject child in checkpointACTi)
			{
				RectTransform localTransform = child.GetComponent<RectTransform>();
				Vector3 position = localTransform.localPosition + new Vector3(450, 0,0);
				canMove = false;
				iTween.MoveTo(child, iTween.Hash("position", position, "islocal", true, "time", 0.1f, "oncomplete", "EnableControls", "oncompletetarget", this.gameObject));
			}
		   selectedCheckpoint --;
		}
		if(activeAct == 2 && selectedCheckpoint != 0)
		{
			foreach(GameObject child in checkpointACTii)
			{
				RectTransform localTransform = child.GetComponent<RectTransform>();
				Vector3 position = localTransform.localPosition + new Vector3(450, 0,0);
				canMove = false;
				iTween.MoveTo(child, iTween.Hash("position", position, "islocal", true, "time", 0.1f, "oncomplete", "EnableControls", "oncompletetarget", this.gameObject));
			}
			selectedCheckpoint --;
		}
		if(activeAct == 3 && selectedCheckpoint != 0)
		{
			foreach(GameObject child in checkpointACTiii)
			{
				RectTransform localTransform = child.GetComponent<RectTransform>();
				Vector3 position = localTransform.localPosition + new Vector3(450, 0,0);
				canMove = false;
				iTween.MoveTo(child, iTween.Hash("position", position, "islocal", true, "time", 0.1f, "oncomplete", "EnableControls", "oncompletetarget", this.gameObject));
			}
			selectedCheckpoint --;
		}
	}

	private void Right()
	{
		// The mirror of Left: the row shifts −450, bounded at the last index. With 4 pictures,
		// selection stops at 3.
		if(activeAct == 1 && selectedCheckpoint != checkpointACTi.Count - 1)
		{
			foreach(GameObject child in checkpointACTi)
			{
				RectTransform localTransform = child.GetComponent<RectTransform>();
				Vector3 position = localTransform.localPosition - new Vector3(450, 0,0);
				canMove = false;
				iTween.MoveTo(child, iTween.Hash("position", position, "islocal", true, "time", 0.1f, "oncomplete", "EnableControls", "oncompletetarget", this.gameObject));
			}
			selectedCheckpoint ++;
		}
		if(activeAct == 2 && selectedCheckpoint != checkpointACTii.Count - 1)
		{
			foreach(GameObject child in checkpointACTii)
			{
				RectTransform localTransform = child.GetComponent<RectTransform>();
				Vector3 position = localTransform.localPosition - new Vector3(450, 0,0);
				canMove = false;
				iTween.MoveTo(child, iTween.Hash("position", position, "islocal", true, "time", 0.1f, "oncomplete", "EnableControls", "oncompletetarget", this.gameObject));
			}
			selectedCheckpoint ++;
		}
		if(activeAct == 3 && selectedCheckpoint != checkpointACTiii.Count - 1)
		{
			foreach(GameObject child in checkpointACTiii)
			{
				RectTransform localTransform = child.GetComponent<RectTransform>();
				Vector3 position = localTransform.localPosition - new Vector3(450, 0,0);
				canMove = false;
				iTween.MoveTo(child, iTween.Hash("position", position, "islocal", true, "time", 0.1f, "oncomplete", "EnableControls", "oncompletetarget", this.gameObject));
			}
			selectedCheckpoint ++;
		}
	}

	/// <summary>
	/// whichOne picks act 1, 2 or 3. Any other value shows no pictures but is still stored as
	/// activeAct. Each picture is snapped back to its start position so the row starts on index 0,
	/// which matches selectedCheckpoint. Player movement is blocked while the menu is open. canExit
	/// is cleared only if the act has pictures.
	/// </summary>
	public void FadeInMenu(int whichOne)
	{
		controlsEnabled = true;
		gamepadLeft = false;
		gamepadRight = false;
		PlayerBehaviour.canPlyMove = false;
		background.SetActive (true);
		if (whichOne == 1) 
		{
			for(int i = 0; i<checkpointACTi.Count; i++)
			{
				canExit =false;
				checkpointACTi[i].SetActive(true);
				checkpointACTi[i].GetComponent<RectTransform>().anchoredPosition = picPositions1[i];
			}
		}
		if (whichOne == 2) 
		{
			for(int i = 0; i<checkpointACTii.Count; i++)
			{
				canExit = false;
				checkpointACTii[i].SetActive(true);
				checkpointACTii[i].GetComponent<RectTransform>().anchoredPosition = picPositions2[i];
			}
		}
		if (whichOne == 3) 
		{
			for(int i = 0; i<checkpointACTiii.Count; i++)
			{
				canExit = false;
				checkpointACTiii[i].SetActive(true);
				checkpointACTiii[i].GetComponent<RectTransform>().anchoredPosition = picPositions3[i];
			}
		}
		selectedCheckpoint = 0;
		activeAct = whichOne;
		// activatedMenu turns true only after a 0.1 s wait, which also sets the selection to 0
		// again.
		StartCoroutine(ActivateMenu());
	}

	private IEnumerator SetCanExit()
	{
		yield return new WaitForSeconds(0.1f);
		canExit = true;
	}

	/// <summary>
	/// Player movement and the background return at once. The pictures are hidden by the coroutine
	/// only after the running scroll tweens have finished.
	/// </summary>
	public void FadeOutMenu(int whichOne)
	{
		controlsEnabled = true;
		PlayerBehaviour.canPlyMove = true;
		background.SetActive (false);
		StartCoroutine (FadeOutCoroutine (whichOne));
	}

	private IEnumerator FadeOutCoroutine(int whichOne)
	{
		// A zero-second wait resumes on a following frame, so this polls until EnableControls sets
		// canMove.
		while(!canMove)
		yield return new WaitForSeconds(0);

		if (whichOne == 1) 
		{
			for(int i = 0; i<checkpointACTi.Count; i++)
			{
			    checkpointACTi[i].GetComponent<RectTransform>().anchoredPosition = picPositions1[i];
			    checkpointACTi[i].SetActive(false);
			}
			// canExit comes back 0.1 s after the pictures are hidden.
			StartCoroutine(SetCanExit ());
		}
		if (whichOne == 2) 
		{
			for(int i = 0; i<checkpointACTii.Count; i++)
			{
				checkpointACTii[i].GetComponent<RectTransform>().anchoredPosition = picPositions2[i];
				checkpointACTii[i].SetActive(false);
			}
			StartCoroutine(SetCanExit ());
		}
		if(whichOne == 3)
		{
			for(int i = 0; i<checkpointACTiii.Count; i++)
			{
				checkpointACTiii[i].GetComponent<RectTransform>().anchoredPosition = picPositions3[i];
				checkpointACTiii[i].SetActive(false);
			}
			StartCoroutine(SetCanExit ());
		}
		// With activeAct 0, Left, Right and SureToLoadCheckpoint do nothing until the next
		// FadeInMenu.
		activeAct = 0;
		activatedMenu = false;
	}

	/// <summary>
	/// Restores the start positions of all three acts without changing visibility or selection.
	/// </summary>
	private void ResetCheckpointPositions()
	{
		for(int i = 0; i<checkpointACTi.Count; i++)
		{
			checkpointACTi[i].GetComponent<RectTransform>().anchoredPosition = picPositions1[i];
		}
		for(int i = 0; i<checkpointACTii.Count; i++)
		{
			checkpointACTii[i].GetComponent<RectTransform>().anchoredPosition = picPositions2[i];
		}
		for(int i = 0; i<checkpointACTiii.Count; i++)
		{
			checkpointACTiii[i].GetComponent<RectTransform>().anchoredPosition = picPositions3[i];
		}
	}

	private void EnableControls()
	{
		canMove = true;
	}

	private IEnumerator ActivateMenu()
	{
		yield return new WaitForSeconds(0.1f);
		activatedMenu = true;
		selectedCheckpoint = 0;
	}

	/// <summary>
	/// ClearCheckPoints runs first, then the currently selected picture of the active act is marked
	/// as selected.
	/// </summary>
	private void SureToLoadCheckpoint()
	{
		if (activeAct == 1) 
		{
			CheckpointsGeneral.ClearCheckPoints ();
			checkpointACTi[selectedCheckpoint].GetComponent<CheckpointPositionHolder>().selected = true;
		}
		if(activeAct == 2)
		{
			CheckpointsGeneral.ClearCheckPoints ();
			checkpointACTii[selectedCheckpoint].GetComponent<CheckpointPositionHolder>().selected = true;
		}
		if(activeAct == 3)
		{
			CheckpointsGeneral.ClearCheckPoints ();
			checkpointACTiii[selectedCheckpoint].GetComponent<CheckpointPositionHolder>().selected = true;
		}
	}
}
