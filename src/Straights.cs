/*
 * Pools a fixed list of straight tiles. currID marks where the handed-out tiles end and the free
 * ones begin. CreateTile activates and places the next free tile on the grid, and ResetTile hides
 * one and moves it behind the rest so it can be handed out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Straights : MonoBehaviour {

	public GameObject dispenserParent;
	public List <GameObject> straightTiles;

	int currID;

	void Start () {
		foreach (GameObject str in straightTiles)
			str.SetActive (false);
		currID = 0;
	}
	
	public GameObject CreateTile (int x, int y, int rotation, bool movable) {
		straightTiles [currID].SetActive (true);
		straightTiles [currID].transform.localPosition = new Vector3 (x*2.05f, y*1.85f);
		// movable and rotation are set before CheckEverything so that call sees the new values.
		straightTiles [currID].GetComponent <Tiles> ().movable = movable;
		straightTiles [currID].GetComponent <Tiles> ().rotation = rotation;
		straightTiles [currID].GetComponent <Tiles> ().CheckEverything ();
		currID++;
		return straightTiles [currID-1];
	}

	public bool CheckCount () {
		if (currID < straightTiles.Count)
			return true;
		else
			return false;
	}

	public void ResetTile (GameObject res) {
		res.SetActive (false);
		int indexInList = 0;
		for (int i = 0; i < straightTiles.Count; i++) {
			if (straightTiles [i] == res) {
				indexInList = i; 
				break;
			}
		}
		straightTiles.Remove (straightTiles [indexInList]);
		res.transform.parent = dispenserParent.transform;
		straightTiles.Add (res);
		// currID is kept at zero or above, even when more tiles are reset than were handed out.
		currID--;
		if (currID < 0)
			currID = 0;
	}
}
