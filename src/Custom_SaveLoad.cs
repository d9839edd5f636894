/*
 * Keeps the unlocked checkpoint names in a static list and stores them as JSON in save.dat under
 * Application.persistentDataPath. Awake loads the file into the list, SaveData overwrites the file
 * with the list's current contents, and pressing Delete wipes both the file and the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Custom_SaveLoad : MonoBehaviour {

	public static List<string>unlockedCheckpoints = new List<string>();
	static string datapath = "/save.dat";
	
	void Awake () {
		LoadData();
	}

	public static void SaveData () {
		FileStream file = File.Open(Application.persistentDataPath + datapath, FileMode.Create);
		
		PlayerData playerData = new PlayerData();
		// The saved object takes the static list itself, so whatever the list holds at the moment
		// of the call is what gets written.
		playerData.unlockedCheckpoints = unlockedCheckpoints;
		
		StreamWriter writer = new StreamWriter(file);
		writer.Write(JsonUtility.ToJson(playerData));
		writer.Close();
	}

	public static void LoadData () {
		if(File.Exists(Application.persistentDataPath + datapath))
		{
			FileStream file =File.Open(Application.persistentDataPath + datapath, FileMode.Open);
			StreamReader reader = new StreamReader(file);
			
			PlayerData playerData = null;
			try
			{
				// Text that is not valid JSON throws ArgumentException, which is swallowed, so
				// playerData stays null and the list keeps its current contents.
				playerData = JsonUtility.FromJson<PlayerData>(reader.ReadToEnd());
			}
			catch(System.ArgumentException)
			{
			}
			
			if(playerData != null)
				unlockedCheckpoints = playerData.unlockedCheckpoints;

			reader.Close();
		}
	}

	public static void DeleteData () {
		FileStream file = File.Open(Application.persistentDataPath + datapath, FileMode.Create);
		
		PlayerData playerData = new PlayerData();
		playerData.unlockedCheckpoints.Clear();

		StreamWriter writer = new StreamWriter(file);
		writer.Write(JsonUtility.ToJson(playerData));
		writer.Close();

		// The file is emptied and then removed, and the list in memory is cleared.
		File.Delete(Application.persistentDataPath + datapath);
		unlockedCheckpoints.Clear();
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Delete))
		{
			DeleteData();
		}
	}
}

[System.Serializable]
public class PlayerData
{
	public List<string> unlockedCheckpoints = new List<string>();
}
