using UnityEngine;
using System.Collections;

/// <summary>
/// Script of each grid cell: its neighbours, and the path search from the start tile's cell.
/// </summary>
public class GridNeighboursfinding_script : MonoBehaviour
{
	public GameObject leftNeighbour;
	public GameObject rightNeighbour;
	public GameObject upNeighbour;
	public GameObject downNeighbour;

	// Openings of each tile id as bits: 1 up, 2 right, 4 down, 8 left. 1-4 start tiles, 5-10 track
	// (5 left-right, 6 up-down, 7 up-right, 8 left-up, 9 right-down, 10 down-left), 11-14 end tiles,
	// 15-20 the track shapes with a star. A quarter turn clockwise agrees with TileMovementScript.
	static readonly int[] openings = { 0, 1, 2, 4, 8, 10, 5, 3, 9, 6, 12, 1, 2, 4, 8, 10, 5, 3, 9, 6, 12 };

	void Start()
	{
		upNeighbour = Nearest(0, 1);
		rightNeighbour = Nearest(1, 0);
		downNeighbour = Nearest(0, -1);
		leftNeighbour = Nearest(-1, 0);
	}

	// the nearest cell beside this one in direction (dx, dy), null at the edge
	GameObject Nearest(float dx, float dy)
	{
		GameObject found = null;
		float foundDistance = float.MaxValue;
		if (transform.parent == null)
			return null;
		for (int i = 0; i < transform.parent.childCount; i++)
		{
			GameObject cell = transform.parent.GetChild(i).gameObject;
			Vector3 d = cell.transform.position - transform.position;
			float along = d.x * dx + d.y * dy;
			if (along > 0 && Mathf.Abs(d.x * dy - d.y * dx) < 0.01f && along < foundDistance)
			{
				found = cell;
				foundDistance = along;
			}
		}
		return found;
	}

	// 0 up, 1 right, 2 down, 3 left
	GameObject Neighbour(int dir)
	{
		switch (dir)
		{
		case 0:
			return upNeighbour;
		case 1:
			return rightNeighbour;
		case 2:
			return downNeighbour;
		default:
			return leftNeighbour;
		}
	}

	static int FirstOpening(int bits)
	{
		for (int dir = 0; dir < 4; dir++)
		{
			if ((bits & (1 << dir)) != 0)
				return dir;
		}
		return -1;
	}

	static int TileId(GameObject cell)
	{
		return cell.transform.GetChild(0).GetComponent<TileMovementScript>().tileId;
	}

	/// <summary>
	/// Follows the track from the start tile's opening into each next cell whose tile opens back toward
	/// it, and on through that tile's other opening, to the end tile. When it joins, AppController.path
	/// holds the cells in order and hasFoundPath is true.
	/// </summary>
	public void StartFindingPath()
	{
		ballcontorllingScript.hasFoundPath = false;
		AppController.path = new ArrayList();
		AppController.path.Add(gameObject);
		GridNeighboursfinding_script cell = this;
		int dir = FirstOpening(openings[TileId(gameObject)]);
		while (dir >= 0)
		{
			GameObject next = cell.Neighbour(dir);
			if (next == null || next.transform.childCount == 0)
				return;
			int id = TileId(next);
			int back = 1 << ((dir + 2) % 4);
			if ((openings[id] & back) == 0)
				return;
			AppController.path.Add(next);
			if (id >= 11 && id <= 14)
			{
				ballcontorllingScript.hasFoundPath = true;
				return;
			}
			cell = next.GetComponent<GridNeighboursfinding_script>();
			dir = FirstOpening(openings[id] & ~back);
		}
	}
}
