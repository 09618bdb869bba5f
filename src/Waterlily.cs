/*
 * Scatters water lilies over a square game grid. CreateLeknos picks random free cells and shows a
 * lily at each one, with endless scale and rotation wobble. ResetLeknos hides them all and clears
 * the occupancy grid.
 */
using UnityEngine;

public class Waterlily : MonoBehaviour {

	public GameObject[] leknos;
	public bool[,] createdLeknos;
	int leknoID;

	void Start () {
		foreach (GameObject part in leknos)
			part.SetActive (false);
		leknoID = 0;
	}

	public void CreateLeknos (int sizeOfGame) {
		createdLeknos = new bool [sizeOfGame, sizeOfGame];
		// Integer Random.Range excludes its maximum, so a size-4 grid gets 5 to 12 lilies.
		int countOfLilies = Random.Range (5, sizeOfGame*3+1);
		int x = 0;
		int y = 0;
		for (int i = 0; i < countOfLilies; i++) {
			while (createdLeknos [x,y] == true) {
				x = Random.Range (0, sizeOfGame);
				y = Random.Range (0, sizeOfGame);
			}
			CreateLekno (x, y);
			createdLeknos [x, y] = true;
		}
	}

	void CreateLekno (int x, int y) {
		leknos[leknoID].SetActive (true);
		leknos[leknoID].transform.localPosition = new Vector3 (x*2.05f, y*1.85f);
		StartCoroutine(Tween.BounceLocalScale(leknos[leknoID].transform, Random.Range(0.05f, 0.15f), Tween.AbsRange(0.3f, 0.5f)));
		StartCoroutine(Tween.ConstantRotation2D(leknos[leknoID].transform, Random.Range(-2f, 2f)));
		leknoID++;
		// leknoID wraps after 14, so the first 15 entries of leknos are reused in turn.
		if (leknoID > 14)
			leknoID = 0;
	}

	public void ResetLeknos () {
		foreach (GameObject part in leknos) {
			// Scale and rotation are reset here because the wobble coroutines changed them, and
			// BounceLocalScale treats the scale it finds as its rest value. Deactivating ends
			// those coroutines at their next check.
			part.transform.localScale = Vector3.one;
			part.transform.localRotation = Quaternion.identity;
			part.SetActive (false);
		}
		System.Array.Clear (createdLeknos, 0, createdLeknos.Length);
	}
}
