/*
 * Drives one grid tile from touch or click input. Depending on the global mode id, a swipe slides
 * the tile into an empty neighbouring cell, and in mode 4 a short tap rotates it instead. Each
 * committed gesture plays a tap sound and asks the grid script on the Start tile's parent to
 * search for a path again. A move records the old cell and the tile on two shared stacks in
 * AppController. The static check flag, which the ball sets once it starts rolling, switches every
 * tile's animator to state 4.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TileMovementScript : MonoBehaviour {


	public static bool isAnimateOrNot = true;
	/// <summary>
	/// Shared by all tiles; cleared in Awake and set by the ball script when it pushes off.
	/// </summary>
	public static bool check;
	/// <summary>
	/// True between a press on this tile and the touch end that applies the gesture.
	/// </summary>
	public bool CanMoveTile;
	GameObject Grid;
	public AudioClip TapSound;
	/// <summary>
	/// Accumulated z rotation in degrees, lowered by 90 on each tap rotation.
	/// </summary>
	float Engle;
	public bool CanRotate;
	public bool IsTutorial;
	public bool endTile;
	public int tileId;
	public enum TileType
	{
		StartTile,FixedTile,EndTile,movableTile,RotatAbleTile
	};
	public TileType tileType;
	Vector3 initPos;
    Vector3 StartPos;

	void Awake()
	{
		check=false;
		if(GetComponent<Animator>())
		{
			// The int overload of Random.Range excludes the upper bound, so the idle state is 1, 2
			// or 3; state 4 is left for the check flag in Update.
			int idleState=UnityEngine.Random.Range(1,4);
			
			GetComponent<Animator>().SetInteger("state",idleState);
		}
	}
	void Start () {
		
		// Each tile's Start resets the shared path flag, both stacks and the dialog flag, so the
		// level begins with empty stacks however many tiles run this.
		ballcontorllingScript.hasFoundPath=false;
		
		CanMoveTile = false;		

		Grid = GameObject.Find("Grid");
		if (transform.childCount>0)
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
		
		AppController.LastTileobj = new Stack<GameObject>();
		AppController.LastCurrentTileObj = new Stack<GameObject>();
		AppController.IsDialogShow=false;
	}
	
	void Update () {
		
		
		if (check==true)
		{
			if(GetComponent<Animator>())
			{
				GetComponent<Animator>().SetInteger("state",4);
			}
		}
		// Rotatable tiles ignore input while a dialog is shown; movable tiles do not check that
		// flag. Modes 1 to 3 allow swipes only, mode 4 allows tap or swipe.
		if (tileType == TileType.movableTile || (tileType == TileType.RotatAbleTile && !AppController.IsDialogShow))
		{
			switch (AppController.stMod_id)
			{
			case 1:
					TileMovement_SwipeFun();
				break;
			case 2:
				TileMovement_SwipeFun();
				break;
				
			case 3:
					TileMovement_SwipeFun();
				break;
			case 4:
				TileMovement_TapOrSwipeFun();
				break;
			default:
				break;
			}
			
		}

		if (isAnimateOrNot !=true)
		{
			print("animate me");
		}
	}
	void TileMovement_SwipeFun()
	{
		
		// In swipe modes a press starts a gesture only until a path has been found.
		if (Utility.isClicked_2D(GetComponent<Collider2D>()) && !(ballcontorllingScript.hasFoundPath))
		{
            CanMoveTile = true;
            initPos = Utility.getPositionVector2();
			
		}

		// Release of finger 0 commits the gesture; GetSwipe_Fun compares the release position with
		// initPos.
		if (Utility.getTouched_Phase2D(0) == UnityEngine.TouchPhase.Ended && CanMoveTile == true)
		{
            GetSwipe_Fun();
            CanMoveTile = false;

            AudioSource.PlayClipAtPoint(TapSound, transform.position);
            GameObject.FindGameObjectWithTag("Start").transform.parent.GetComponent<GridNeighboursfinding_script>().StartFindingPath();
		}
	}
	void TileMovement_TapOrSwipeFun()
	{
		
		if (Utility.isClicked_2D(GetComponent<Collider2D>()) && GamContollerUI.isballReachedHome != true)
		{
            CanMoveTile = true;
            initPos = Utility.getPositionVector2();
			StartPos=Utility.getPositionVector2();
			
		}
		
		if (Utility.getTouched_Phase2D(0) == UnityEngine.TouchPhase.Ended && CanMoveTile == true)
		{
			CanMoveTile = false;
			Vector3 pos1= Utility.getPositionVector2();
			// Straight-line distance from press to release; under 1 unit counts as a tap. E.g.
			// press (0,0), release (0.6,0.6) gives about 0.85, so the tile rotates.
			double dis=System.Math.Sqrt((pos1.x-StartPos.x) * (pos1.x - StartPos.x) + (pos1.y - StartPos.y) * (pos1.y - StartPos.y));
			if(dis<1.0f)
			{
				
				GetRotate_Tile();
				
				
			}
			else

			{
				GetSwipe_Fun();

				
			}
			AudioSource.PlayClipAtPoint(TapSound, transform.position);
			GameObject.FindGameObjectWithTag("Start").transform.parent.GetComponent<GridNeighboursfinding_script>().StartFindingPath();
		}
	}
	/// <summary>
	/// Horizontal travel must exceed 0.6 units and is tested first; otherwise any vertical
	/// difference decides. E.g. from (0,0) to (0.5,2) moves up, since 0.5 does not pass 0.6. The
	/// tile moves only if that neighbour exists and holds no child; it then pushes the old cell and
	/// itself on the stacks, snaps to the new cell's centre and counts a move when the mode id
	/// exceeds 1.
	/// </summary>
	public void GetSwipe_Fun()
	{
        Vector3 pos = Utility.getPositionVector2();

		if (initPos.x - 0.6f > pos.x)
		{
			if (transform.parent.GetComponent<GridNeighboursfinding_script>().leftNeighbour != null && transform.parent.GetComponent<GridNeighboursfinding_script>().leftNeighbour.transform.childCount <1)
			{
				
				AddLastTile_Fun(transform.parent.gameObject,this.gameObject);
				transform.parent = transform.parent.GetComponent<GridNeighboursfinding_script>().leftNeighbour.transform;
				transform.localPosition = new Vector3(0, 0, 0);
				if (AppController.stMod_id > 1)
				{
					GamContollerUI.MovesCount_fun(1);
				}
			}
		}
		else if (initPos.x + 0.6f < pos.x)
		{
			if (transform.parent.GetComponent<GridNeighboursfinding_script>().rightNeighbour != null && transform.parent.GetComponent<GridNeighboursfinding_script>().rightNeighbour.transform.childCount <1)
			{
				
				AddLastTile_Fun(transform.parent.gameObject,this.gameObject);
				transform.parent = transform.parent.GetComponent<GridNeighboursfinding_script>().rightNeighbour.transform;
				transform.localPosition = new Vector3(0, 0, 0);
				if (AppController.stMod_id > 1)
				{
					GamContollerUI.MovesCount_fun(1);
				}
			}
		}
		else if (initPos.y < pos.y)
		{
			if (transform.parent.GetComponent<GridNeighboursfinding_script>().upNeighbour != null && transform.parent.GetComponent<GridNeighboursfinding_script>().upNeighbour.transform.childCount <1)
			{
				
				AddLastTile_Fun(transform.parent.gameObject,this.gameObject);
				transform.parent = transform.parent.GetComponent<GridNeighboursfinding_script>().upNeighbour.transform;
				transform.localPosition = new Vector3(0, 0, 0);
				if (AppController.stMod_id > 1)
				{
					GamContollerUI.MovesCount_fun(1);
				}
			}
		}
		else if (initPos.y > pos.y)
		{
			if (transform.parent.GetComponent<GridNeighboursfinding_script>().downNeighbour != null && transform.parent.GetComponent<GridNeighboursfinding_script>().downNeighbour.transform.childCount <1)
			{
				
				AddLastTile_Fun(transform.parent.gameObject,this.gameObject);
				transform.parent = transform.parent.GetComponent<GridNeighboursfinding_script>().downNeighbour.transform;
				transform.localPosition = new Vector3(0, 0, 0);
				if (AppController.stMod_id > 1)
				{
					GamContollerUI.MovesCount_fun(1);
				}
			}
		}
	}
	/// <summary>
	/// When CanRotate is set, each tap turns the tile a further 90 degrees clockwise (negative z),
	/// counts a move and remaps tileId to the new orientation.
	/// </summary>
	void GetRotate_Tile()
	{
		if (CanRotate)
		{
			if (Engle < 360.0f)
			{
				Engle = Engle - 90.0f;
				transform.localRotation = Quaternion.Euler(0, 0, Engle);
				GamContollerUI.MovesCount_fun(1);
				GetId_converterFun();
			}
			else
			{
				Engle = 0.0f;
			}
		}
	}
	/// <summary>
	/// Maps ids through two four-step cycles, 7 to 9 to 10 to 8 to 7 and 17 to 19 to 20 to 18 to
	/// 17, and two swaps, 5 with 6 and 15 with 16, so four rotations restore the original id; other
	/// ids stay unchanged.
	/// </summary>
	void GetId_converterFun()
	{
		switch (tileId )
		{
		case 5:
			tileId = 6;
			break;
		case 6:
			tileId = 5;
			break;
		case 7:
			tileId = 9;
			break;
		case 8:
			tileId = 7;
			break;
		case 9:
			tileId = 10;
			break;
		case 10:
			tileId = 8;
			break;
		case 15:
			tileId = 16;
			break;
		case 16:
			tileId = 15;
			break;
		case 17:
			tileId = 19;
			break;
		case 18:
			tileId = 17;
			break;
		case 19:
			tileId = 20;
			break;
		case 20:
			tileId = 18;
			break;
		
		}
	}
	
	/// <summary>
	/// Both stacks are pushed together, so entries at the same depth belong to the same move.
	/// </summary>
	void AddLastTile_Fun(GameObject pr_obj,GameObject pr_PlayTile)
	{
		AppController.LastTileobj.Push(pr_obj);
		AppController.LastCurrentTileObj.Push(pr_PlayTile);
		
	}
}
