using UnityEngine;

public class Mobile_TurbineEnabler : MonoBehaviour {

	public bool enable;
	public bool disable;
	public WindTurbine[] wt;

	void OnTriggerEnter2D(Collider2D collision)
	{
		// Only the player triggers it, unlike the arrow trigger that also accepts balloons.
		if(collision.tag == "Player")
		{
			if(enable)
			{
				foreach(WindTurbine a in wt)
				{
					// Turning the component off stops its Update but not its physics or colliders.
					if(!a.enabled)
						a.enabled = true;
				}
			}
			else if(disable)
			{
				foreach(WindTurbine a in wt)
				{
					if(a.enabled)
						a.enabled = false;
				}
			}
		}
	}
}
