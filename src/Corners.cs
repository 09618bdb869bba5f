/*
 * Pools a fixed list of corner tiles. Start hides them all, CreateTile activates and places the
 * entry at currID, and ResetTile hands a tile back. Entries before currID are in use and the rest
 * are free, so callers check CheckCount before CreateTile.
 */
using UnityEngine;
using System.Collections.Generic;

public class Corners : MonoBehaviour {

	public GameObject dispenserParent;
	public List <GameObject> cornerTiles;

	int currID;

	void Start () {
		foreach (GameObject corn in cornerTiles)
			corn.SetActive (false);
		currID = 0;
	}
	
	public GameObject CreateTile (int x, int y, int rotation, bool movable) {
		cornerTiles [currID].SetActive (true);
		cornerTiles [currID].transform.localPosition = new Vector3 (x*2.05f, y*1.85f);
		cornerTiles [currID].GetComponent <Tiles> ().movable = movable;
		cornerTiles [currID].GetComponent <Tiles> ().rotation = rotation;
		cornerTiles [currID].GetComponent <Tiles> ().CheckEverything ();
		currID++;
		return cornerTiles [currID-1];
	}

	public bool CheckCount () {
		if (currID < cornerTiles.Count)
			return true;
		else
			return false;
	}

	public void ResetTile (GameObject res) {
		res.SetActive (false);
		int indexInList = 0;
		for (int i = 0; i < cornerTiles.Count; i++) {
			if (cornerTiles [i] == res) {
				indexInList = i; 
				break;
			}
		}
		// Moving the returned tile to the end keeps the free tiles at the tail. With A, B and C in
		// use and D and E free, returning B gives the list A, C, D, E, B and sets currID to 2, so
		// the next CreateTile hands out D.
		cornerTiles.Remove (cornerTiles [indexInList]);
		res.transform.parent = dispenserParent.transform;
		cornerTiles.Add (res);
		currID--;
		if (currID < 0)
			currID = 0;
	}
}
