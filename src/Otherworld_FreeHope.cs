/*
 * The first frame the FreeHopePiece reports its light freed, moves killer down 5 units over one
 * second, once.
 */
using UnityEngine;

public class Otherworld_FreeHope : MonoBehaviour {

	FreeHopePiece fhp;

	public GameObject killer;

	bool once;
	void Start()
	{
		fhp = GetComponent<FreeHopePiece> ();
	}
	void Update()
	{
		if(fhp.freeLight & !once)
		{
			iTween.MoveBy(killer, new Vector3(0,-5,0), 1f);
			
			once = true;
		}
	}
}
