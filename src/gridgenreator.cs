/*
 * Builds a grid of tile copies under this object at Start, starting at the tile's own position and
 * laying cells rightward, then rows downward.
 */
using UnityEngine;

public class gridgenreator : MonoBehaviour
{
    public int xRows;
    public int yColum;
    public float xOffset;
    public float yOffset;
    Vector3 nextCellPosition;
    public GameObject tile;
    // Use this for initialization
    void Start()
    {
        grid(xRows, yColum, xOffset, yOffset);
    }
    void grid(int nRows, int ncoloumn, float x_Offset, float y_offset)
    {
        nextCellPosition = tile.transform.position;
        for (int y = 0; y < nRows; y++)
        {
            for (int x = 0; x < ncoloumn; x++)
            {
                GameObject cell = Instantiate(tile);
                cell.transform.position = nextCellPosition;
                cell.transform.SetParent(this.transform);
                nextCellPosition.x += x_Offset;
            }
            // Resets x to the tile's column so every row starts aligned, then drops one row down
            // by y_offset.
            nextCellPosition.x = tile.transform.position.x;
            nextCellPosition.y -= y_offset;
        }
    }
}
