using UnityEngine;

/// <summary>
/// Four level buttons whose ids follow on from startingIndex.
/// </summary>
public class Row : MonoBehaviour {
	public LevelSelectionButton[] fourButtonsInRow;
	public int startingIndex; //of this row
	public int lastUnlockedLevel;

	public void Refresh()
	{
		// Expects fourButtonsInRow to hold at least four buttons.
		for (int i = 0; i < 4; i++) { //each button in row
			fourButtonsInRow [i].id = i + startingIndex; //set tile id

			// Levels up to and including lastUnlockedLevel are open; e.g. startingIndex 5 with
			// lastUnlockedLevel 6 opens 5 and 6 and locks 7 and 8.
			if (i + startingIndex <= lastUnlockedLevel) //set lock false otherwise is locked
				fourButtonsInRow [i].locked = false;
			else
				fourButtonsInRow [i].locked = true;

			fourButtonsInRow [i].RefreshButton (); //last, refresh button full state
		}
	}
}
