/*
 * A trigger that, when the player enters it, enables or disables every listed WindTurbine
 * component. enable is checked first, so it wins if both flags are set, and with neither flag set
 * nothing changes.
 */
using UnityEngine;

public class Mobile_TurbineEnabler : MonoBehaviour {

	public bool enable;
	public bool disable;
	public WindTurbine[] wt;

	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.tag == "Player")
		{
			if(enable)
			{
				foreach(WindTurbine turbine in wt)
				{
					if(!turbine.enabled)
						turbine.enabled = true;
				}
			}
			else if(disable)
			{
				foreach(WindTurbine turbine in wt)
				{
					if(turbine.enabled)
						turbine.enabled = false;
				}
			}
		}
	}
}
