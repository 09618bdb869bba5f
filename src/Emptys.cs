/*
 * Pools a fixed list of empty tiles the same way. currID splits the list into used entries in
 * front and free ones behind. CreateTile hands out the next free one, and ResetTile hides a tile,
 * reparents it under dispenserParent and moves it to the back.
 */
using UnityEngine;
using System.Collections.Generic;

public class Emptys : MonoBehaviour {

	public GameObject dispenserParent;
	public List <GameObject> emptyTiles;

	int currID;

	void Start () {
		foreach (GameObject emt in emptyTiles)
			emt.SetActive (false);
		currID = 0;
	}
	
	public GameObject CreateTile (int x, int y, int rotation, bool movable) {
		emptyTiles [currID].SetActive (true);
		// Grid cell (x, y) maps to local position (2.05x, 1.85y), so cell (2, 3) lands at (4.1,
		// 5.55). The position is relative to whatever parent the tile has at that moment.
		emptyTiles [currID].transform.localPosition = new Vector3 (x*2.05f, y*1.85f);
		emptyTiles [currID].GetComponent <Tiles> ().movable = movable;
		emptyTiles [currID].GetComponent <Tiles> ().rotation = rotation;
		emptyTiles [currID].GetComponent <Tiles> ().CheckEverything ();
		currID++;
		return emptyTiles [currID-1];
	}

	/// <summary>
	/// True while at least one pooled tile is still free; CreateTile would index past the list
	/// otherwise.
	/// </summary>
	public bool CheckCount () {
		if (currID < emptyTiles.Count) 
			return true;
		else
			return false;
	}

	public void ResetTile (GameObject res) {
		res.SetActive (false);
		int indexInList = 0;
		for (int i = 0; i < emptyTiles.Count; i++) {
			if (emptyTiles [i] == res) {
				indexInList = i; 
				break;
			}
		}
		emptyTiles.Remove (emptyTiles [indexInList]);
		res.transform.parent = dispenserParent.transform;
		emptyTiles.Add (res);
		currID--;
		if (currID < 0) 
			currID = 0;
	}
}
