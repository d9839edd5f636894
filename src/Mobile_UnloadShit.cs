/*
 * On Awake, forces a garbage collection and then unloads assets that are no longer referenced.
 */
using UnityEngine;

public class Mobile_UnloadShit : MonoBehaviour {

    void Awake()
    {
        print("Here unloading");
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
