using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Level grid for the star mode, split into panels of twenty levels each.
/// </summary>
public class StarLevelManager : MonoBehaviour 
{
	public TwentyLevelsManager [] twentyLevelParents; //tile managers
	public GameFlowManager GFM; //game flow manager

	public int totalStarStars;
	public int totalStarLevels;
	public int nextStarLevel;
	public int usedPanels;
	public GameObject badge;

	public Text starsInMenu; //text with collected stars
	public Text starsInMainMenu; //text with stars

	public void Init() //1. ran before anything
	{
		foreach (TwentyLevelsManager twenty in twentyLevelParents) {
			twenty.gameObject.SetActive(false);
		}
	}

	public void Refresh() //2. ran every time, when the game is refreshed
	{
		//refresh "manager" tile
		int length = totalStarLevels;
		int nextID = nextStarLevel;

		int idManager = 0;

		// One panel per started block of twenty; e.g. 45 levels use three panels with 20, 20 and 5
		// tiles. Throws if twentyLevelParents is too short for totalStarLevels.
		while (length > 0) {
			if (twentyLevelParents[idManager] == null) {
				throw new System.Exception("MISSING TWENTY LEVELS PARENT GAMEOBJECT!");
			}

			int wantedTiles;
			if (length > 20)
				wantedTiles = 20;
			else
				wantedTiles = length;

			twentyLevelParents [idManager].gameObject.SetActive (true);
			twentyLevelParents[idManager].startingIndex = idManager*20 + 1;
			twentyLevelParents[idManager].lastUnlockedTile = nextID;
			twentyLevelParents[idManager].wantedTiles = wantedTiles; //CAN'T BE MORE THEN 20!
			twentyLevelParents[idManager].Refresh ();

			idManager++;
			length -= 20;
		}

		//refresh text
		starsInMenu.text = totalStarStars.ToString();
		// Maximum shown is three stars per level, e.g. 45 levels give 135.
		starsInMainMenu.text = totalStarStars.ToString() + " / " + (totalStarLevels * 3);

		//badge
		if (GFM.completedStarLevels) 
			badge.SetActive(true);
		else
			badge.SetActive(false);

		// Records how many panels were switched on by this refresh; Init hides all of them
		// beforehand.
		usedPanels = idManager;
	}

	public void SetLevels(List<OneSaveLevel> savedLevels)  //run from GM
	{
		//set levels after loading
		int rowID = 0;
		for (int i=0; i<savedLevels.Count; i++) {
			// Saved levels fill panels twenty at a time; the slot within a panel is i-20*rowID.
			if (i > 0 && i % 20 == 0) { //at index 20, 40, 60... i%20 = 0, change to the other row
				rowID++;
			}

			bool locked;
			if (savedLevels [i].locked == 1) { //write locked
				locked = true;
			} else {
				locked = false;
			}

			if (savedLevels [i].mrkvas > 3) {
				savedLevels [i].mrkvas = 3;
			}

			twentyLevelParents [rowID].twentyLevels [i - 20 * rowID].SetParameters (savedLevels [i].mrkvas, 1, locked);
		}
	}
}
