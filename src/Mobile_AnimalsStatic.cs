/*
 * Holds six shared static GameObject slots that any script can reach without a reference; nothing
 * here assigns them.
 */
using UnityEngine;

public class Mobile_AnimalsStatic : MonoBehaviour {

    public static GameObject receptionistO;
    public static GameObject ogryO;
    public static GameObject angerO;
    public static GameObject wormO;
    public static GameObject weaselO;
    public static GameObject prideO;
}
