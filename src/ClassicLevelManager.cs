/*
 * Fills the classic-mode level menu from saved data and decides whether the mode shows as locked.
 * SetLevels pushes each saved level's stars and lock state into rows of four buttons. Refresh
 * renumbers the rows and updates the star counters. CheckLockAndBadge needs totalMrkvas and
 * requiredMrkvas set first; it toggles the panels and badge, then calls Refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClassicLevelManager : MonoBehaviour {
	public Row[] soManyRows;

	public GameFlowManager GFM;
	public int totalClassicMrkvas;
	public int totalClassicLevels;
	public int nextClassicLevel;

	public int totalMrkvas;
	public int requiredMrkvas;

	public GameObject lockPanel;
	public GameObject unlockPanel;
	public GameObject badge;

	public TMPro.TextMeshPro mrkvasInMenu;
	public TMPro.TextMeshPro mrkvasInMainMenu;
	public TMPro.TextMeshPro mrkvasOnLock;

	public void Start () {
		Init ();
		Refresh ();
	}

	public void Init () {
		for (int i = 0; i < soManyRows.Length; i++) {
			soManyRows [i].gameObject.SetActive (true);
		}
	}

	public void Refresh () {
		int lastUnlockedLevel = nextClassicLevel;
		// Needs at least 60 rows; row i starts at level i*4+1, so row 2 shows levels 9 to 12.
		for (int i = 0; i < 60; i++) {
			soManyRows [i].startingIndex = i * 4 + 1;
			soManyRows [i].lastUnlockedLevel = lastUnlockedLevel;
			soManyRows [i].Refresh ();
		}
		mrkvasInMenu.text = totalClassicMrkvas.ToString ();
		mrkvasInMainMenu.text = totalClassicMrkvas.ToString () + " / " + 720.ToString ();
	}

	public void CheckLockAndBadge () {
		unlockPanel.SetActive (true);
		lockPanel.SetActive (false);
		// Zero collected stars keeps the lock even when nothing is required.
		if (totalMrkvas < requiredMrkvas || totalMrkvas == 0) {
			lockPanel.SetActive (true);
			unlockPanel.SetActive (false);
			mrkvasOnLock.text = totalMrkvas.ToString () + " / " + requiredMrkvas.ToString ();
		} else {
			// Stars from the current level are subtracted: total 30, collected 3, required 28
			// gives 27 < 28, so the lock still shows.
			if (totalMrkvas - GFM.GM.collectedStars < requiredMrkvas && nextClassicLevel == 0) {
				lockPanel.SetActive (true);
				unlockPanel.SetActive (false);
				mrkvasOnLock.text = totalMrkvas.ToString () + " / " + requiredMrkvas.ToString ();
				//this is for the case when collecting stars on other modes for this mode triggers it for
				//beginners so it can be a sign showing, they should play this mode
				GFM.unlockClassicMode = true;
			} else {
				lockPanel.SetActive (false);
				unlockPanel.SetActive (true);
			}
			// Zero means no classic level is started yet; unlocking sets it to 1.
			if (nextClassicLevel == 0) {
				nextClassicLevel = 1;
			}
		}
		if (GFM.completedMovingLevels) {
			badge.SetActive (true);
		} else {
			badge.SetActive (false);
		}
		Refresh ();
	}

	public void SetLevels (List<OneSaveLevel> savedLevels) {
		int rowId = 0;
		for (int i = 0; i < savedLevels.Count; i++) {
			// Every fourth entry starts a new row: index 5 goes to row 1, button 1.
			if (i > 0 && i % 4 == 0) {
				rowId += 1;
			}
			bool locked;
			if (savedLevels [i].locked == 1) {
				locked = true;
			} else {
				locked = false;
			}
			// Caps stars at 3 in the saved entry itself.
			if (savedLevels [i].mrkvas > 3) {
				savedLevels [i].mrkvas = 3;
			}
			soManyRows [rowId].fourButtonsInRow [i - (4 * rowId)].SetParameters (savedLevels [i].mrkvas, 0, locked);
		}
	}
}
