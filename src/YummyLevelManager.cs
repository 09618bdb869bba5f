using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Level grid for the yummy mode, built the same way as the moving mode with 60 rows of four
/// buttons.
/// </summary>
public class YummyLevelManager : MonoBehaviour 
{
	public Row[] soManyRows; //rows in level selection scene
	public GameFlowManager GFM; //game flow manager

	public int totalYummyMrkvas;
	public int totalYummyLevels;
	public int nextYummyLevel;

	public TextMeshPro mrkvasInMenu; //text which shows number of collected mrkvas 
	public TextMeshPro mrkvasInMainMenu;

	public GameObject badge;

	//on start
	public void Start () 
	{
		Init();
		Refresh();
	}

	public void Init() //1. ran before anything
	{
		for (int i=0; i < soManyRows.Length; i++)
			soManyRows[i].gameObject.SetActive(true);
	}

	public void Refresh() //2. ran every time, when the game is refreshed
	{
		//refresh all rows based on parameters
		int nextID = nextYummyLevel;
		// Needs at least 60 rows in soManyRows; row i starts at level i*4+1.
		for (int i = 0; i < 60; i++)
		{
			soManyRows[i].startingIndex = i*4+1;
			soManyRows[i].lastUnlockedLevel = nextID; //last unlocked level (next level)
			soManyRows[i].Refresh();
		}
		//refresh text
		mrkvasInMenu.text = totalYummyMrkvas.ToString();
		// Fixed maximum of 720, independent of totalYummyLevels.
		mrkvasInMainMenu.text = totalYummyMrkvas.ToString() + " / " + 720.ToString();

		// The badge reads completedMovingLevels.
		if (GFM.completedMovingLevels) 
			badge.SetActive(true);
		else
			badge.SetActive(false);
	}

	public void SetLevels(List<OneSaveLevel> savedLevels)  //run from GM
	{
		int rowID = 0;
		for (int i=0; i<savedLevels.Count; i++)
		{
			// Saved levels fill rows four at a time; more than 240 entries overrun the rows.
			if (i > 0 && i%4 == 0) //at index 4, 8, 12... i%4 = 0, change to the other row
				rowID++;

			bool locked;
			if (savedLevels[i].locked == 1) //write locked
				locked = true;
			else
				locked = false;

			if (savedLevels[i].mrkvas > 3)
				savedLevels[i].mrkvas = 3;
			
			// Buttons here get mode 1, the same value the star panels pass.
			soManyRows[rowID].fourButtonsInRow[i-4*rowID].SetParameters(savedLevels[i].mrkvas, 1, locked);
		}
	}
}
