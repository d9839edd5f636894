/*
 * A trigger that, when the player or a balloon enters it, turns canSpawn on or off for every
 * listed ArrowGenerator. enable is checked first, so it wins if both flags are set, and with
 * neither flag set nothing changes.
 */
using UnityEngine;

public class Mobile_ClaymoreEnabler : MonoBehaviour {

	public bool enable;
	public bool disable;
	public ArrowGenerator[] ag;

	void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.tag == "Player" || collision.tag == "Balloon")
		{
			if(enable)
			{
				foreach(ArrowGenerator generator in ag)
				{
					if(!generator.canSpawn)
						generator.canSpawn = true;
				}
			}
			else if(disable)
			{
				foreach(ArrowGenerator generator in ag)
				{
					if(generator.canSpawn)
						generator.canSpawn = false;
				}
			}
		}
	}
}
