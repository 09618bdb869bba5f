using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static List<OneClassicLevel> classicLevelsList = new List<OneClassicLevel> (); //All classic levels
	public static List<OneYummyLevel> yummyLevelsList = new List<OneYummyLevel> (); //All yummy levels
	public static List<OneMovingLevel> movingLevelsList = new List<OneMovingLevel> (); //All moving levels

	private string[] levelsStrings;

	string fileName = "BunLevels.dat"; //levels

	public IEnumerator FirstStart () {
		// GetPath with an empty name yields the localFiles directory itself.
		if (!Directory.Exists (GetPath (string.Empty))) { //if directory pesistentdatapath + /localFiles does not exist, create this directory
			Directory.CreateDirectory (GetPath (string.Empty));
		}
		// The old copy is removed so the bundled file for this version replaces it.
		if (File.Exists (GetPath (fileName))) { //if levels file exists delete it
			File.Delete (GetPath (fileName));
		}
		yield return CopyLevelFiles ();
		yield return null;
	}

	public void LoadLevels () {
		if (!File.Exists (GetPath (fileName)))
			throw new Exception ("FILE CONTAINING LEVELS IS MISSING!");

		//One master string is imported then it can be accesed as an array, each line is one level

		string levelsString = File.ReadAllText (GetPath (fileName));
		levelsStrings = levelsString.Split ('\n');
		// The last piece after the final newline is skipped. The file must end with a newline or
		// its last level is lost. Every earlier line must be non-empty, because [0] is read.
		for (int i = 0; i < levelsStrings.Length - 1; i++) {

			// The first character selects the mode, as a digit or as a raw 0, 1 or 2. Other lines
			// are ignored. The lists are static and are only ever appended to.
			if (levelsStrings [i] [0] == '0' || levelsStrings [i] [0] == 0) {
				classicLevelsList.Add (new OneClassicLevel (levelsStrings [i]));
			} else if (levelsStrings [i] [0] == '1' || levelsStrings [i] [0] == 1) {
				yummyLevelsList.Add (new OneYummyLevel (levelsStrings [i]));
			} else if (levelsStrings [i] [0] == '2' || levelsStrings [i] [0] == 2) {
				movingLevelsList.Add (new OneMovingLevel (levelsStrings [i]));
			}
		}
	}

	IEnumerator CopyLevelFiles () {
		string assetsPath = GetFirstPath (fileName);

		WWW w = new WWW (assetsPath);

		yield return w;
		File.WriteAllBytes (GetPath (fileName), w.bytes);
		w.Dispose ();
		yield return null;
	}

	public static string GetFirstPath (string file) {
		// Android packs assets inside the APK, so they are read through a jar URL with WWW rather
		// than File.
		return "jar:file://" + Application.dataPath + "!/assets/" + file;
	}

	public static string GetPath (string file) {
		return Application.persistentDataPath + "/localFiles/" + file;
	}
}
