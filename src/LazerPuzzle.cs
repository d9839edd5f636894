/*
 * Adds no behavior; the component holds no fields or methods.
 */
using UnityEngine;

public class LazerPuzzle : MonoBehaviour {

}
