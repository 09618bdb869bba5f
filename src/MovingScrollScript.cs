using UnityEngine;

public class MovingScrollScript : MonoBehaviour {
	public tk2dUIScrollableArea scrollableArea;
	public float percent;

	public void SetAreaToLatestUnlockedLevel(int levelID) {
		int rowID = 0;
		// Same row and scroll calculation as the classic scroll script: twelve levels are
		// subtracted below 232, and negative rows clamp to 0.
		if (levelID+1 >= 232) //r night levels
			rowID = Mathf.CeilToInt((levelID+1)/4f);
		else //day levels (reduced by day levels from levelID)
			rowID = Mathf.CeilToInt((levelID+1-12)/4f);
		
		if (rowID < 0) //hard error handle for night
			rowID = 0;
			
		// Fraction of 60 rows; SetScrollPercentWithoutEvent moves the area without firing scroll
		// events.
		percent = rowID / 60f;
		scrollableArea.SetScrollPercentWithoutEvent(percent);
	}
}
