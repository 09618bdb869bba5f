using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rabbit's path: the tiles it walks, each a cubic Bezier curve through the tile's four
/// forSpline points, walked from [0] to [3] (direction true) or back.
/// </summary>
public class BezierSpline : MonoBehaviour
{
	public List<Tiles> tilesCreatingSpline = new List<Tiles>();
	public List<bool> direction = new List<bool>();

	public void InitCurve(Tiles start)
	{
		tilesCreatingSpline.Clear();
		direction.Clear();
		tilesCreatingSpline.Add(start);
		direction.Add(true);			//the start tile is walked from its centre out
	}

	/// <summary>
	/// The new tile is walked from its end nearer to where the last tile is left.
	/// </summary>
	public void AddToCurve(Tiles tile)
	{
		int last = tilesCreatingSpline.Count - 1;
		Vector3 exit = tilesCreatingSpline[last].forSpline[direction[last] ? 3 : 0].position;
		tilesCreatingSpline.Add(tile);
		direction.Add(Vector2.Distance(exit, tile.forSpline[0].position) <= Vector2.Distance(exit, tile.forSpline[3].position));
	}

	public void RemoveTileAndDirection(Tiles tile)
	{
		int index = tilesCreatingSpline.IndexOf(tile);
		tilesCreatingSpline.RemoveAt(index);
		direction.RemoveAt(index);
	}

	public Vector3 GetPoint(float t, int index)
	{
		if (index > tilesCreatingSpline.Count - 1)
		{
			index = tilesCreatingSpline.Count - 1;
		}
		if (index < 0)
		{
			index = 0;
		}
		t = Mathf.Clamp01(t);
		Transform[] points = tilesCreatingSpline[index].forSpline;
		bool forward = direction[index];
		Vector3 p0 = points[forward ? 0 : 3].position;
		Vector3 p1 = points[forward ? 1 : 2].position;
		Vector3 p2 = points[forward ? 2 : 1].position;
		Vector3 p3 = points[forward ? 3 : 0].position;
		float u = 1f - t;
		return p0 * (u * u * u) + p1 * (3f * u * u * t) + p2 * (3f * u * t * t) + p3 * (t * t * t);
	}
}
