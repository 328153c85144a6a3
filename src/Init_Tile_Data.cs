using UnityEngine;

/// <summary>
/// Script of the Grid: the level as the scene gives it. Each tile has a start cell, and a cell and an id
/// on the complete board; cells are the Grid's children in gridgenreator's order.
/// </summary>
public class Init_Tile_Data : MonoBehaviour
{
	public GameObject[] tiles;
	public int[] startCell;
	public int[] completeCell;
	public int[] completeId;
	public int moveTarget;

	void Awake()
	{
		GamContollerUI.movetargettcout = moveTarget;
	}

	// Runs after gridgenreator's Start has made the cells, and before the ball's Start reads its grid
	// through its tile's cell.
	void Start()
	{
		PlaceTiles(startCell);
	}

	void PlaceTiles(int[] cells)
	{
		for (int i = 0; i < tiles.Length; i++)
		{
			tiles[i].transform.parent = transform.GetChild(cells[i]);
			tiles[i].transform.localPosition = new Vector3(0, 0, 0);
		}
	}

	// the hint: every tile goes to its complete cell with its complete id, and the path is searched again
	public void LevelComplete_Hint()
	{
		PlaceTiles(completeCell);
		for (int i = 0; i < tiles.Length; i++)
		{
			tiles[i].GetComponent<TileMovementScript>().tileId = completeId[i];
		}
		GameObject.FindGameObjectWithTag("Start").transform.parent.GetComponent<GridNeighboursfinding_script>().StartFindingPath();
	}
}
