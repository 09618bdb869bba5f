using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class Save {

	//number of hints
	public int numberOfHints; //not a lot of sense to use when the amount can't go higher than 5 and can't last
								//longer than 24 hours, yet we will keep it here for future releases
	public int hintsTimer;

	//how many stars on each mode is the highest possible requirement to unlock modes
	public int totalClassicMrkvas;
	public int totalYummyMrkvas;
	public int totalMovingMrkvas;

	public int nextClassicLevel; //for DFC0
	public int nextStarLevel; //for DFC1
	public int nextMovingLevel; //for DFC2

	public List<OneSaveLevel> classicLevelsSave;
	public List<OneSaveLevel> yummyLevelsSave;
	public List<OneSaveLevel> movingLevelsSave;

	//Keeps track of all unlocked hints over all levels in all modes - counts from the the tutorial too
	public int classicHintsCollected;
	public int yummyHintsCollected;
	public int movingHintsCollected;

	public Save () {

		numberOfHints = 5;
		hintsTimer = 0;

		totalClassicMrkvas = 0;
		totalYummyMrkvas = 0;
		totalMovingMrkvas = 0;

		nextClassicLevel = 0;
		// Yummy starts at 1 while the others start at 0. A classic value of 0 is what
		// CheckLockAndBadge treats as never entered.
		nextStarLevel = 1;
		nextMovingLevel = 0;

		classicHintsCollected = 0;
		yummyHintsCollected = 0;
		movingHintsCollected = 0;

		classicLevelsSave = new List<OneSaveLevel> ();
		yummyLevelsSave = new List<OneSaveLevel> ();
		movingLevelsSave = new List<OneSaveLevel> ();
	}
	//'Creates' as many save classes objects as there are different classes in ONE game mode.
	public void CreateClassicList (int count) {
		for (int i = 0; i < count; i++) {
			classicLevelsSave.Add (new OneSaveLevel ());
		}
		// Totals restart at zero, matching the fresh entries that all hold zero stars.
		totalClassicMrkvas = 0;
	}

	//The only mode where the levels aren't add to linearly, because the first level is shown, disabling the tutorial
	//and pressing on it directly. Setting the first level to be active, and after being played again.
	public void CreateYummyList (int count) {
		for (int i = 0; i < count; i++) {
			yummyLevelsSave.Add (new OneSaveLevel ());
		}
		totalYummyMrkvas = 0;
		// Only the first yummy level starts unlocked. A count of 0 makes this index throw.
		yummyLevelsSave [0].locked = 0;
	}

	public void CreateMovingList (int count) {
		for (int i = 0; i < count; i++) {
			movingLevelsSave.Add (new OneSaveLevel ());
		}
		totalMovingMrkvas = 0;
	}
}

[System.Serializable]
public class OneSaveLevel {
    public int mrkvas;
    public int moves;
    public int locked;
    public OneSaveLevel () {
        mrkvas = 0;
        moves = 0;
        // Levels start locked with no stars. Zero moves marks a level as not yet finished.
        locked = 1;
    }
}
