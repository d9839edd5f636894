/*
 * Records a checkpoint in PlayerPrefs when the player enters its trigger: position, facing side
 * and, if the player can invert gravity, the start gravity, all read back by
 * CheckpointsGeneralOtherworld. It also fades in the attached song and effect when they aren't
 * already playing. Once reached, pressing F7 saves the next checkpoint's position instead and
 * reloads the current scene through a fade.
 */
using UnityEngine;

public class CheckpointOtherworld : MonoBehaviour {

	Vector3 pos;

	public AudioSource songToPlay;
	public float songVolume;

	public AudioSource effectToPlay;
	public float effectVolume;

	public float startGravity;

	public int sideFacing;

	[Header("Ovde ubacujes sledeci Checkpoint - Za svrhe preskakanja puzzla do sledeceg checkpointa")]

	bool nextCheckpointEnabled;
	public GameObject nextCheckpoint;

	void Start()
	{
		// Cached at Start, so moving the object later does not change the saved position.
		pos = transform.position;
		// Zero counts as unset and becomes 1, so after Start this object never saves a facing side
		// of 0.
		if(sideFacing == 0)
		{
			sideFacing = 1;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{	

			// Only the position keys are deleted first; gravity and facing keys are simply
			// overwritten.
			CheckpointsGeneralOtherworld.ClearCheckPointsOtherworld();
			SetPositionInPrefsOtherworld(pos.x, pos.y, pos.z);
			SetSideFacingInPrefsOtherworld(sideFacing);
			if(col.gameObject.GetComponent<PlayerBehaviour>().canInvertGravity)
			{
				SetGravityInPrefsOtherworld(startGravity);
			}

			nextCheckpointEnabled = true;

			if(songToPlay != null)
			{
				if(songToPlay.isPlaying == false)
				{
					StartCoroutine(AudioAutoFade.FadeAudio (1f, "in", songToPlay));
				}
			}

			if(effectToPlay != null)
			{
				if(effectToPlay.isPlaying == false)
				{
					StartCoroutine(AudioAutoFade.FadeAudio (1f, "in", effectToPlay));
				}
			}
		}
	}
	public static void SetPositionInPrefsOtherworld(float x, float y, float z)
	{
		PlayerPrefs.SetFloat("checkpointXOtherworld", x);
		PlayerPrefs.SetFloat("checkpointYOtherworld", y);
		PlayerPrefs.SetFloat("checkpointZOtherworld", z);
	}

	public static void SetGravityInPrefsOtherworld(float gravity)
	{
		PlayerPrefs.SetFloat("checkpointGravityOtherworld", gravity);
	}

	public static void SetSideFacingInPrefsOtherworld(int sideFacing)
	{
		// Stored as a float, so it has to be read with GetFloat, as
		// GetFacingSideFromPrefsOtherworld does.
		PlayerPrefs.SetFloat("checkpointSideFacingOtherworld", sideFacing);
	}

	void Update()
	{
		// Works only after this checkpoint has been touched during the current scene load.
		if(nextCheckpoint != null & nextCheckpointEnabled && Input.GetKeyDown(KeyCode.F7))
		{
			SetPositionInPrefsOtherworld(nextCheckpoint.transform.position.x, 
									 nextCheckpoint.transform.position.y,  
									 nextCheckpoint.transform.position.z);

			AutoFade.LoadLevel(Application.loadedLevel, 1, 1, Color.black);
		}
	}
}
