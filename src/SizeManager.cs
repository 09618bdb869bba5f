/*
 * Switches GameParent between a four-tile layout (at the origin, scale 1) and a five-tile layout
 * (shifted by -0.8, scale 0.8). fourOrFive is true while the four-tile layout is applied, so
 * repeated calls for the same size, and sizes other than 4 or 5, change nothing.
 */
using UnityEngine;

public class SizeManager : MonoBehaviour {

	public Transform GameParent;
	bool fourOrFive;

	void Awake () {
		SetFourTiles ();
		fourOrFive = true;
	}

	public void SetSize (int size) {
		if (size == 4) {
			if (!fourOrFive) {
				SetFourTiles ();
				fourOrFive = true;
			}
		}
		else {
			if (size == 5 && fourOrFive == true) {
				SetFiveTiles ();
				fourOrFive = false;
			}
		}
	}

	void SetFiveTiles () {
		GameParent.localPosition = new Vector3 (-0.8f, -0.8f);
		GameParent.localScale = new Vector3 (0.8f, 0.8f);
	}

	void SetFourTiles () {
		GameParent.localPosition = Vector3.zero;
		GameParent.localScale = Vector3.one;
	}

}
