/*
 * Reads back the checkpoint values that CheckpointOtherworld writes to PlayerPrefs, and deletes
 * the three position keys.
 */
using UnityEngine;

public class CheckpointsGeneralOtherworld : MonoBehaviour {

	public static Vector3 GetPositionFromPrefsOtherworld()
	{
		// A missing key reads as 0, so after ClearCheckPointsOtherworld this returns the origin.
		float x = PlayerPrefs.GetFloat("checkpointXOtherworld");
		float y = PlayerPrefs.GetFloat("checkpointYOtherworld");
		float z = PlayerPrefs.GetFloat("checkpointZOtherworld");
		return new Vector3(x,y,z);
	}
	
	public static void ClearCheckPointsOtherworld()
	{
		PlayerPrefs.DeleteKey("checkpointXOtherworld");
		PlayerPrefs.DeleteKey("checkpointYOtherworld");
		PlayerPrefs.DeleteKey("checkpointZOtherworld");
	}	
	
	public static float GetGravityFromPrefsOtherworld()
	{
		return PlayerPrefs.GetFloat("checkpointGravityOtherworld");
	}

	public static float GetFacingSideFromPrefsOtherworld()
	{
		return PlayerPrefs.GetFloat("checkpointSideFacingOtherworld");
	}

}
