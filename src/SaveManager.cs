using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveManager {

	/// <summary>
	/// One shared instance. ReturnSaveFile hands out this same object, so callers' edits are live
	/// in memory before SaveSaveFile writes them.
	/// </summary>
	static Save saveFile = new Save ();

	static string fileName = "Save.dat";

	public static IEnumerator CreateSaveFile () {
		// An existing file is never rebuilt here. Levels added later are padded in on load
		// instead.
		if (File.Exists (LevelManager.GetPath (fileName))) { //If save file exists
			yield break;
		}
		// The level lists must already be loaded, or the new save gets empty lists.
		saveFile.CreateClassicList (LevelManager.classicLevelsList.Count); //Fill all list with OneSaveLevel
		saveFile.CreateYummyList (LevelManager.yummyLevelsList.Count);
		saveFile.CreateMovingList (LevelManager.movingLevelsList.Count);
		yield return null;

		using FileStream f = File.Create (LevelManager.GetPath (fileName)); //Serialize the save file
		BinaryFormatter bf = new BinaryFormatter ();
		bf.Serialize (f, saveFile);
		f.Close ();
		yield return null;
	}

	public static IEnumerator LoadSaveFile (bool firstRun) {
		BinaryFormatter bf = new BinaryFormatter (); //Deserialize the save file
		using FileStream file = File.Open (LevelManager.GetPath (fileName), FileMode.Open);
		saveFile = (Save)bf.Deserialize (file);
		file.Close ();

		// Padding happens before the totals are recomputed, so the lists match the current level
		// counts.
		CheckIfSaveHasEnoughLevels ();
		if (firstRun) {
			CheckAllStars ();
		}
		yield return null;
	}

	public static Save ReturnSaveFile () {
		return saveFile;
	}

	public static void SaveSaveFile (Save newSave) {
		// This replaces the in-memory save and rewrites the whole file. FileMode.Create truncates
		// any old content.
		saveFile = newSave;
		BinaryFormatter bf = new BinaryFormatter ();
		using FileStream file = File.Open (LevelManager.GetPath (fileName), FileMode.Create);
		bf.Serialize (file, saveFile);
		file.Close ();
	}

	//Check if all modes have enough levels. Imagine new levels added they would be empty and checking the
	//starscount won't work
	static void CheckIfSaveHasEnoughLevels () {
		int diffLevels;
		// Lists only grow. A save with more entries than current levels keeps its extra entries.
		if (saveFile.yummyLevelsSave.Count < LevelManager.yummyLevelsList.Count) {
			diffLevels = LevelManager.yummyLevelsList.Count - saveFile.yummyLevelsSave.Count;
			Debug.Log ("Star levels missing in save, diff: " + diffLevels);
			for (int i = 0; i < diffLevels; i++) {
				saveFile.yummyLevelsSave.Add (new OneSaveLevel ());
			}
		}
		if (saveFile.classicLevelsSave.Count < LevelManager.classicLevelsList.Count) {
			diffLevels = LevelManager.classicLevelsList.Count - saveFile.classicLevelsSave.Count;
			Debug.Log ("Classic levels missing in save, diff: " + diffLevels);
			for (int i = 0; i < diffLevels; i++) {
				saveFile.classicLevelsSave.Add (new OneSaveLevel ());
			}
		}
		if (saveFile.movingLevelsSave.Count < LevelManager.movingLevelsList.Count) {
			diffLevels = LevelManager.movingLevelsList.Count - saveFile.movingLevelsSave.Count;
			Debug.Log ("Moving levels missing in save, diff: " + diffLevels);
			for (int i = 0; i < diffLevels; i++) {
				saveFile.movingLevelsSave.Add (new OneSaveLevel ());
			}
		}
	}

	static void CheckAllStars () { //Helps on the upgrade level
		saveFile.totalYummyMrkvas = 0;
		// Each total sums from level 0 up to the first level with zero stars. Later levels are not
		// counted: stars 3, 2, 0, 3 give 5.
		for (int i = 0; i < saveFile.yummyLevelsSave.Count; i++) {
			if (saveFile.yummyLevelsSave [i].mrkvas == 0) {
				break; //when we find a 0 from 0 to currentLevel we know that everything is fine
			}
			saveFile.totalYummyMrkvas += saveFile.yummyLevelsSave [i].mrkvas;
		}

		saveFile.totalClassicMrkvas = 0;
		for (int i = 0; i < saveFile.classicLevelsSave.Count; i++) {
			if (saveFile.classicLevelsSave [i].mrkvas == 0) {
				break; //when we find a 0 from 0 to currentLevel we know that everything is fine
			}
			saveFile.totalClassicMrkvas += saveFile.classicLevelsSave [i].mrkvas;
		}

		saveFile.totalMovingMrkvas = 0;
		for (int i = 0; i < saveFile.movingLevelsSave.Count; i++) {
			if (saveFile.movingLevelsSave [i].mrkvas == 0) {
				break; //when we find a 0 from 0 to currentLevel we know that everything is fine
			}
			saveFile.totalMovingMrkvas += saveFile.movingLevelsSave [i].mrkvas;
		}
	}
}
