/*
 * Static helpers that read back or delete the checkpoint position and gravity keys that Checkpoint
 * writes to PlayerPrefs.
 */
using UnityEngine;

public class CheckpointsGeneral : MonoBehaviour {

    /// <summary>
    /// Missing keys make GetFloat return 0, so right after ClearCheckPoints this yields
    /// Vector3.zero.
    /// </summary>
    public static Vector3 GetPositionFromPrefs()
    {
        float posX = PlayerPrefs.GetFloat("checkpointX");
        float posY = PlayerPrefs.GetFloat("checkpointY");
        float posZ = PlayerPrefs.GetFloat("checkpointZ");
        Vector3 realPos = new Vector3(posX, posY, posZ);
        return realPos;
    }

    /// <summary>
    /// The gravity key is left untouched, so the last saved gravity survives a position clear.
    /// </summary>
    public static void ClearCheckPoints()
    {
      
        PlayerPrefs.DeleteKey("checkpointX");
        PlayerPrefs.DeleteKey("checkpointY");
        PlayerPrefs.DeleteKey("checkpointZ");
    }

    public static float GetGravityFromPrefs()
    {
        float checkpointGravity = PlayerPrefs.GetFloat("checkpointGravity");
        return checkpointGravity;
    }
}
