using UnityEngine;

/// <summary>
/// An empty component: it has no fields and no behaviour.
/// </summary>
public class Mobile_OtherworldBehaviours : MonoBehaviour {	

	
}
