using UnityEngine;

public class ClassicScrollScript : MonoBehaviour {
	public tk2dUIScrollableArea scrollableArea;
	public float percent;

	public void SetAreaToLatestUnlockedLevel(int levelID) {
		//classic
		int rowID = 0;
		// At and above 232 the row is taken from the whole id; below it, twelve levels are
		// subtracted first.
		if (levelID+1 >= 232) //r night levels
			rowID = Mathf.CeilToInt((levelID+1)/4f);
		else //day levels (reduced by day levels from levelID)
			rowID = Mathf.CeilToInt((levelID+1-12)/4f);
		
		// Low ids give a negative row, e.g. levelID 0 gives ceil(-11/4) = -2, clamped to the top.
		if (rowID < 0) //hard error handle for night
			rowID = 0;
			
		// Scroll position as a fraction of 60 rows, e.g. row 30 gives 0.5.
		percent = rowID / 60f;
		scrollableArea.SetScrollPercentWithoutEvent(percent);
	}
}
