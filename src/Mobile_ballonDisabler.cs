using UnityEngine;

/// <summary>
/// A component class with nothing declared inside it.
/// </summary>
public class Mobile_ballonDisabler : MonoBehaviour {

}
