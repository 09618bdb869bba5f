using System.Collections;
using UnityEngine;

/// <summary>
/// One board tile: its kind (id 1 empty, 2 start, 3 end, 4 straight, 5 corner), rotation, exits and
/// the four Bezier points of the rabbit's path across it.
/// </summary>
public class Tiles : MonoBehaviour
{
	public int id;
	public int gameId;
	public int rotation;
	public bool movable;
	public bool mrkva;
	public bool hint;
	public bool playing;
	public bool[] exits = new bool[4];			//0 up, 1 right, 2 down, 3 left
	public int usedExit;
	public Transform[] forSpline = new Transform[4];
	public GameObject mrkvaObject;

	// Edge middles of a 2.05 by 1.85 cell, in exit order.
	static readonly Vector3[] edges = { new Vector3(0, 0.925f), new Vector3(1.025f, 0), new Vector3(0, -0.925f), new Vector3(-1.025f, 0) };

	/// <summary>
	/// Rotation turns the exits of rotation 0 clockwise (straight up+down, corner up+right, start and
	/// end up); the path runs between the two exits, or from the centre out for start and end.
	/// </summary>
	public void CheckEverything()
	{
		int first = -1;
		int second = -1;
		switch (id)
		{
			case 2:
			case 3:
				first = 0;
				break;
			case 4:
				first = 0;
				second = 2;
				break;
			case 5:
				first = 0;
				second = 1;
				break;
		}
		for (int i = 0; i < 4; i++)
		{
			exits[i] = (first >= 0 && i == (first + rotation) % 4) || (second >= 0 && i == (second + rotation) % 4);
		}
		if (first >= 0)
		{
			Vector3 from = second >= 0 ? edges[(second + rotation) % 4] : Vector3.zero;
			Vector3 to = edges[(first + rotation) % 4];
			forSpline[0].localPosition = from;
			forSpline[1].localPosition = from / 2f;
			forSpline[2].localPosition = to / 2f;
			forSpline[3].localPosition = to;
		}
		if (mrkvaObject != null)
		{
			mrkvaObject.SetActive(mrkva);
		}
	}

	public void ShowTile()
	{
		transform.localScale = Vector3.zero;
		StartCoroutine(Tween.ScaleToLocalScale(transform, Vector3.one, 0.2f));
	}

	public void DestroyTile()
	{
		StartCoroutine(Tween.ScaleToLocalScale(transform, Vector3.zero, 0.2f));
	}

	public IEnumerator MoveTowardsTarget(Vector3 target, GameManager GM)
	{
		Vector3 from = transform.localPosition;
		float t = 0;
		while (t < 1)
		{
			t += Time.deltaTime / 0.1f;
			transform.localPosition = Vector3.Lerp(from, target, t);
			yield return null;
		}
		transform.localPosition = target;
	}

	/// <summary>
	/// Moves the tile one cell that way if that cell is on the board and free.
	/// </summary>
	public void MoveMe(Vector2 direction, bool undo, GameManager GM)
	{
		int x = Mathf.RoundToInt(transform.localPosition.x / 2.05f);
		int y = Mathf.RoundToInt(transform.localPosition.y / 1.85f);
		int newX = x + Mathf.RoundToInt(direction.x);
		int newY = y + Mathf.RoundToInt(direction.y);
		if (newX < 0 || newY < 0 || newX >= GM.LLM.sizeOfGame || newY >= GM.LLM.sizeOfGame || GM.gameTiles[newX, newY] != null)
		{
			return;
		}
		GM.gameTiles[x, y] = null;
		GM.gameTiles[newX, newY] = gameObject;
		StartCoroutine(MoveTowardsTarget(new Vector3(newX * 2.05f, newY * 1.85f), GM));
		if (undo && GM.typeOfThisLevel != 1)
		{
			GM.UIM.RefreshMovesCount();
		}
	}
}
