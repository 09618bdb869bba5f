using UnityEngine;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// Level grid for the moving mode: 60 rows of four buttons, plus the lock and unlock panels that
/// gate the whole mode behind a collected total.
/// </summary>
public class MovingLevelManager : MonoBehaviour 
{
	public Row[] soManyRows; //rows in level selection scene
	public GameFlowManager GFM; //game flow manager

	public int totalMovingMrkvas;
	public int totalMovingLevels;
	public int nextMovingLevel;
	public int totalMrkvas;
	public int requiredMrkvas;
	public GameObject lockPanel;
	public GameObject unlockPanel;
	public GameObject badge;

	public TextMeshPro mrkvasInMenu; //text which shows number of collected mrkvas 
	public TextMeshPro mrkvasInMainMenu;
	public TextMeshPro mrkvasOnLock;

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
		int nextID = nextMovingLevel;
		// Always walks 60 rows, so soManyRows must hold at least 60 entries or this throws; row i
		// starts at level i*4+1, e.g. row 2 covers levels 9 to 12.
		for (int i = 0; i < 60; i++)
		{
			soManyRows[i].startingIndex = i*4+1;
			soManyRows[i].lastUnlockedLevel = nextID; //last unlocked level (next level)
			soManyRows[i].Refresh();
		}
		//refresh text
		mrkvasInMenu.text = totalMovingMrkvas.ToString();
		// The maximum shown is a fixed 720, which is 240 levels times three pickups, not derived
		// from totalMovingLevels.
		mrkvasInMainMenu.text = totalMovingMrkvas.ToString() + " / " + 720.ToString();
	}

	public void CheckLockAndBadge()
	{
		unlockPanel.SetActive(true);
		lockPanel.SetActive(false);
		// A zero total keeps the mode locked even when requiredMrkvas is also zero.
		if (totalMrkvas < requiredMrkvas || totalMrkvas == 0) {
			lockPanel.SetActive(true);
			unlockPanel.SetActive(false);
			mrkvasOnLock.text = totalMrkvas.ToString() + " / " + requiredMrkvas.ToString();
		} else { //sholud unlock
			// Locked for this refresh if the total only reached the requirement through the stars
			// just collected and no moving level is open yet; the unlock flag is set so the next
			// check shows it open.
			if ( (totalMrkvas - GFM.GM.collectedStars) < requiredMrkvas && nextMovingLevel == 0) {
				lockPanel.SetActive(true);
				unlockPanel.SetActive(false);
				mrkvasOnLock.text = totalMrkvas.ToString() + " / " + requiredMrkvas.ToString();
				GFM.unlockMovingMode = true; //save that
			} else { //unlocked (only if it wasnt locked before)
				lockPanel.SetActive(false);
				unlockPanel.SetActive(true);
			}
			//always
			if (nextMovingLevel == 0)
				nextMovingLevel = 1;
		}

		//badge
		if (GFM.completedMovingLevels) 
			badge.SetActive(true);
		else
			badge.SetActive(false);

		//refresh level selection
		Refresh();
	}

	/// <summary>
	/// Saved levels fill rows in order, four per row; more than 240 entries would index past the 60
	/// rows.
	/// </summary>
	public void SetLevels(List<OneSaveLevel> savedLevels)  //run from GM
	{
		int rowID = 0;
		for (int i=0; i<savedLevels.Count; i++)
		{
			if (i > 0 && i%4 == 0) //at index 4, 8, 12... i%4 = 0, change to the other row
				rowID++;

			bool locked;
			if (savedLevels[i].locked == 1) //write locked
				locked = true;
			else
				locked = false;

			// Clamps the stored rating to 3 in the saved list itself, since a button has only
			// three pickup slots.
			if (savedLevels[i].mrkvas > 3)
				savedLevels[i].mrkvas = 3;
			
			// Index i-4*rowID is the slot within the row, e.g. i=9 gives row 2, slot 1.
			soManyRows[rowID].fourButtonsInRow[i-4*rowID].SetParameters(savedLevels[i].mrkvas, 2, locked);
		}
	}
}
