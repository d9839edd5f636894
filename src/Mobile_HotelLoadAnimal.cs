/*
 * On player contact, destroys the assigned animals when unload is set and activates them when load
 * is set; unload runs first.
 */
using UnityEngine;

public class Mobile_HotelLoadAnimal : MonoBehaviour {

	public bool load;
	public bool unload;

	 public GameObject receptionist;
     public GameObject ogry;
     public GameObject anger;
     public GameObject worm;
     public GameObject weasel;
     public GameObject pride;
	


	void OnTriggerEnter2D(Collider2D collision)
	{
		
		if(collision.tag == "Player")
		{
			if(unload)
			{
				// The null checks let any of the six slots be left empty or already destroyed.
				if(receptionist != null)
					Destroy(receptionist);
				if(ogry != null)
					Destroy(ogry);
				if(anger != null)
					Destroy(anger);
				if(worm != null)
					Destroy(worm);
				if(weasel != null)
					Destroy(weasel);
				if(pride != null)
					Destroy(pride);
			}
			if(load)
			{
				// The counterpart of unload: each assigned animal still there is switched on.
				foreach (GameObject animal in new GameObject[] { receptionist, ogry, anger, worm, weasel, pride })
					if (animal != null)
						animal.SetActive(true);
			}
			
			
		}
	}
}
