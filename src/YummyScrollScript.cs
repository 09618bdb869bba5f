using UnityEngine;

public class YummyScrollScript : MonoBehaviour 
{
	public tk2dUIScrollableArea scrollableArea;
	public float percent;

	public void SetAreaToLatestUnlockedLevel(int levelID) {
		int rowID = 0;
		// Identical mapping to the other scroll scripts: below 232, twelve levels are subtracted
		// before rows of four are counted.
		if (levelID+1 >= 232) //r night levels
			rowID = Mathf.CeilToInt((levelID+1)/4f);
		else //day levels (reduced by day levels from levelID)
			rowID = Mathf.CeilToInt((levelID+1-12)/4f);
		
		if (rowID < 0) //hard error handle for night
			rowID = 0;
			
		// Row divided by 60 gives the scroll fraction; an id at 232 or above gives a row past 58,
		// so the fraction ends up near 1.
		percent = rowID / 60f;
		scrollableArea.SetScrollPercentWithoutEvent(percent);
	}
}
