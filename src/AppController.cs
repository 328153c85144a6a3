using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// State that the scenes share, kept in statics.
/// </summary>
public class AppController
{
	// the level (1 to 50) and mode (1 to 4) being played, 1 until the player picks
	public static int stLevel_id = 1;
	public static int stMod_id = 1;
	public static bool IsDialogShow;
	public static bool isDialogue;
	public static bool isMusic;
	// grid cells on the found track, the start's cell first
	public static ArrayList path = new ArrayList();
	// undo stacks: the cell a tile left, and that tile
	public static Stack<GameObject> LastTileobj = new Stack<GameObject>();
	public static Stack<GameObject> LastCurrentTileObj = new Stack<GameObject>();
	// hints that one coin pack grants
	public static int inAppCoinsAdded = 5;

	// the main menu's exit (rate-us) dialog is open
	public static bool isExitDialoge
	{
		get { return closeDb.isDb; }
	}
}
