using UnityEngine;

/// <summary>
/// One panel of up to twenty level tiles; tiles past wantedTiles stay hidden from Init.
/// </summary>
public class TwentyLevelsManager : MonoBehaviour 
{
	public int startingIndex; //of this tile manager
	public int lastUnlockedTile;
	public int wantedTiles;

	public LevelSelectionButton[] twentyLevels = new LevelSelectionButton[20]; //20 tile options

	public void Awake() 
	{
		Init();
		Refresh ();
	}
		
	public void Init() { //1. ran before anything
		for (int i = 0; i < 20; i++) {
			twentyLevels [i].gameObject.SetActive (false);
		}
	}

	public void Refresh() { //2. ran every time, when the game is refreshed
		// Clamped because twentyLevels has only twenty buttons.
		if (wantedTiles > 20)
			wantedTiles = 20;
		
		for (int i = 0; i < wantedTiles; i++) {
			twentyLevels [i].gameObject.SetActive (true); //activate enough tiles
			twentyLevels [i].id = i + startingIndex; //set tile id

			// Tiles up to and including lastUnlockedTile are open, so the next unplayed level is
			// playable.
			if (i + startingIndex <= lastUnlockedTile) //set lock false otherwise is locked
				twentyLevels [i].locked = false;
			else
				twentyLevels [i].locked = true;

			twentyLevels [i].RefreshButton (); //last, refresh button full state
		}
	}
}
