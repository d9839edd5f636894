/*
 * Stores integers in a text file under the persistent data path, one "key value" line each. SetInt
 * copies every line to temp.txt, replacing the key's line or appending it, then swaps temp.txt in
 * as the save file. GetInt returns the first matching line's value, or 0 if none matches.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;


public static class SaveGame {

	public static void CreateFile()
	{
		string path = Application.persistentDataPath;

		if (!File.Exists (path + "/savefile.txt")) 
		{
			File.Create (path + "/savefile.txt").Dispose();
		}

		if (!File.Exists (path + "/temp.txt")) 
		{
			File.Create (path + "/temp.txt").Dispose();
		}

	}

	public static void SetInt(string key , int value)
	{
		string path = Application.persistentDataPath;

		CreateFile ();

		StreamReader sR = new StreamReader (path + "/savefile.txt");
		string dataLine;
		bool keyFound = false;


		while ((dataLine = sR.ReadLine ()) != null) 
		{
			string[] splitData = dataLine.Split (' ');


			// Only the text before the first space is compared, so a key containing a space never
			// matches.
			if (splitData [0] == key) 
			{
				File.AppendAllText(path + "/temp.txt", key + " " + value + Environment.NewLine , Encoding.UTF8);
				keyFound = true;
			} 
			else
			{
				File.AppendAllText(path + "/temp.txt", dataLine + Environment.NewLine , Encoding.UTF8);
			}
		}

		if(!keyFound)
		{
			File.AppendAllText(path + "/temp.txt", key + " " + value + Environment.NewLine , Encoding.UTF8);
		}


		sR.Close ();

		// The old file is deleted first because File.Move fails when the target exists.
		File.Delete (path + "/savefile.txt");
		File.Move (path + "/temp.txt", path + "/savefile.txt");
		File.Delete(path + "/temp.txt");

	}



	public static int GetInt(string key)
	{
		string path = Application.persistentDataPath;

		CreateFile ();

		StreamReader sR = new StreamReader (path + "/savefile.txt");
		string dataLine;


		while ((dataLine = sR.ReadLine ()) != null) 
		{
			string[] splitData = dataLine.Split (' ');


			if (splitData [0] == key) 
			{
				sR.Close ();
				// Throws if the value part isn't an integer; a missing key returns 0 below.
				return Convert.ToInt32(splitData[1]);
			} 
		}

		sR.Close ();
		return 0;
	}
}
