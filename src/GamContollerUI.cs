using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Per-level HUD controller. movesCount and starCollect are static, so they outlive a scene reload
/// and are only reset in Start.
/// </summary>
public class GamContollerUI : MonoBehaviour
{
	public Text LeveNoTex;
	public Text movetex;
	public Text targetTex;
	public Text bestTargetex;
	public Text starCountTex;
	public Text HintCollectText;
	public static int starCollect=0;
	/// <summary>
	/// Static so tile scripts can add moves through MovesCount_fun without holding a reference to
	/// this component.
	/// </summary>
	public static int movesCount = 0;
	public static int movetargettcout;
	int newBesttarget;
	int bestTargetcount;
	int currentStar;
	public GameObject LevelCompleteDB;
	public GameObject GridObj;
	public GameObject levelFaildDd;
	public GameObject InApp_DB;
	public GameObject PauseDb;
	public GameObject playBtnFor;
	public GameObject[] levelNameSprite;
	public GameObject[] starAchivemtnOb;
	public GameObject[] topsmallStarCollect;
	public AudioClip HintApplaySound;
	public AudioClip NextLevelSound;
	public Animator tileAnim;
	GameObject[] GridTileArry;
	GameObject[] pathTiles= new GameObject[16];
	public static bool isballReachedHome;

	public GameObject hud;
	SpriteRenderer hudSprite;
	public Sprite imgOtherModes;
	public Sprite imgStarMode;

	// Use this for initialization
	void Start ()
	{
		// Cached once. Start assumes hud carries a SpriteRenderer and throws on the next line if
		// it does not.
		hudSprite = hud.GetComponent<SpriteRenderer>();

		ballcontorllingScript.hasFoundPath=false;
		playBtnFor.SetActive (true);
		playBtnFor.GetComponent<Button>().interactable=false;
		playBtnFor.GetComponent<Animator>().enabled=false;
		// Clear the static flag so a value left over from the previous scene cannot trigger
		// completion on the first frame.
		isballReachedHome=false;
		LeveNoTex.text =AppController.stLevel_id.ToString ();
		
		// if target mode is on i.e for start campaign mode, hide target score and best score
		if (AppController.stMod_id == 1) {
			targetTex.gameObject.SetActive(false);
			bestTargetex.gameObject.SetActive(false);
			hudSprite.sprite = imgStarMode;
		} else {
			hudSprite.sprite = imgOtherModes;
		}
		targetTex.text = movetargettcout.ToString ();
		// Must run before the best text is read, so a better result from the last play is already
		// saved when shown.
		Bestarget_fun ();
		bestTargetex.text = PlayerPreManager.GetBesttarget ().ToString ();
		starCountTex.text = PlayerPreManager.GetStarGainValu ().ToString ();
		// Reset after the displays are filled. The moves text is only written in Update, for modes
		// above 1.
		movesCount = 0;
		starCollect = 0;
		Level_NameFun ();
		// to check hint collect value is greater than one
		if (PlayerPreManager.GetNew_Hit() > 0)
		{
			HintCollectText.text=PlayerPreManager.GetNew_Hit().ToString();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame and removes at most one object with that name per frame.
		Destroy(GameObject.Find("New Game Object"));
		// for non star mdoe matven count id decrees by target score
		if( AppController.stMod_id>1)
		{
			movetex.text= movesCount.ToString ();
		}
		/* triggre complete if tile reached in home and monster reached the destination */
		if(isballReachedHome && EatingMonsterParent.isMonsterEat){
			LevelComplet_Fun();
			isballReachedHome=false;
		   AppController.IsDialogShow=true;
			EatingMonsterParent.isMonsterEat=false;
		}
	
		// Escape toggles pause only when no dialog is open and TileMovementScript.check is false.
		if (Input.GetKeyDown(KeyCode.Escape) && !AppController.IsDialogShow && !TileMovementScript.check)
		{
			if(!PauseDb.activeInHierarchy)
			{
				 PauseDb.SetActive (true);
			}
			else{
				
				PauseDb.SetActive(false);
			}
		}
		
		// The play button stays visible after a path is found. Later frames only toggle its
		// interactable state and animation.
		if (ballcontorllingScript.hasFoundPath==true )
		{
			playBtnFor.SetActive(true);
			playBtnFor.GetComponent<Button>().interactable=true;
			playBtnFor.GetComponent<Animator>().enabled=true;
		}
		else
		{
			playBtnFor.GetComponent<Button>().interactable=false;
			playBtnFor.GetComponent<Animator>().enabled=false;
		}
		
	}
	//  in game HUD display text
	void Level_NameFun ()
	{
		// Mode ids 1 to 4 map to array slots 0 to 3. Any other id shows no label.
		switch (AppController.stMod_id) {
		case 1: 
			levelNameSprite [1-1].gameObject.SetActive (true);
			break;
		case 2: 
			levelNameSprite [2-1].gameObject.SetActive (true);
			break;
		case 3: 
			levelNameSprite [3-1].gameObject.SetActive (true);
			break;
		case 4: 
			levelNameSprite [4-1].gameObject.SetActive (true);
			break;
		}
	}
	// Function level complete dialog
	void LevelComplet_Fun ()
	{
		// Both run on every completion. Each one checks the mode itself, so only one of them acts.
		LevelComplete_for_1 ();
		levelcomplete_sub_forOter ();
	}
	/* formula for star model: on the basis of number of star star collect, the player is awarded stars
	  		and gainstarvalue for playing 1, 2,or moves till level..it will help to unlock game wall paper  */
	void LevelComplete_for_1 ()
	{
		if (AppController.stMod_id == 1) {
			// Stars collected in the level give that many stars. With 0, or more than 3, the level
			// fails.
			switch (starCollect) {
			case 1: 
				LevelCompleteDB.SetActive (true);
				LevelCompleteDB.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);

				starCollect = 0;
				PlayerPreManager.SetStarGainValu (PlayerPreManager.GetStarGainValu () + 1);
				starAchivemtnOb [0].SetActive (true);
				topsmallStarCollect [0].SetActive (true);
				SetValue_ForHit ();
				UnlockNext_LevelFun ();
				break;
			case 2: 
				LevelCompleteDB.SetActive (true);
 				LevelCompleteDB.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);
				LevelCompleteDB.transform.GetChild (1).transform.GetChild (1).gameObject.SetActive (true);
				SetValue_ForHit ();
				UnlockNext_LevelFun ();
				topsmallStarCollect [0].SetActive (true);
				topsmallStarCollect [1].SetActive (true);
				starAchivemtnOb [1].SetActive (true);
				PlayerPreManager.SetStarGainValu (PlayerPreManager.GetStarGainValu () + 2);
				starCollect = 0;
				break;
			case 3: 
				LevelCompleteDB.SetActive (true);
				// Lights every child of the second child and indexes topsmallStarCollect by the
				// same i, so that array needs at least as many entries.
				for (int i = 0; i < LevelCompleteDB.transform.GetChild (1).childCount; i++) {
					LevelCompleteDB.transform.GetChild (1).transform.GetChild (i).gameObject.SetActive (true);
					topsmallStarCollect [i].SetActive (true);
				}
				SetValue_ForHit ();
				UnlockNext_LevelFun ();
				starAchivemtnOb [2].SetActive (true);
				PlayerPreManager.SetStarGainValu (PlayerPreManager.GetStarGainValu () + 3);
				starCollect = 0;
				break;
			default: 
				forLevleFaild = true;
				levelFaildDd.SetActive (true);
				break;
			}
		}
	}
	// function for other game modes: the movecount should be less than target score
	void levelcomplete_sub_forOter ()
	{
		if (AppController.stMod_id == 2 || AppController.stMod_id == 3 || AppController.stMod_id == 4) {
			
			// Example with a target of 10: 10 moves or fewer give 3 stars, 11 give 2, and 12 give
			// 1.
			if (movesCount <= movetargettcout) {
				
				LevelCompleteDB.SetActive (true);
				for (int i = 0; i < LevelCompleteDB.transform.GetChild (1).childCount; i++) {
					LevelCompleteDB.transform.GetChild (1).transform.GetChild (i).gameObject.SetActive (true);
					topsmallStarCollect [i].SetActive (true);
				}
				SetValue_ForHit ();
				UnlockNext_LevelFun ();
				starAchivemtnOb [2].SetActive (true);
				PlayerPreManager.SetStarGainValu (PlayerPreManager.GetStarGainValu () + 3);
				// This reset to 0 keeps the checks below from also matching after a 3-star win,
				// unless the target is -1 or less.
				movesCount = 0;
			}

			if (movesCount == movetargettcout + 1) {
				LevelCompleteDB.SetActive (true);
				LevelCompleteDB.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);
				LevelCompleteDB.transform.GetChild (1).transform.GetChild (1).gameObject.SetActive (true);

				topsmallStarCollect [0].SetActive (true);
				topsmallStarCollect [1].SetActive (true);
				PlayerPreManager.SetStarGainValu (PlayerPreManager.GetStarGainValu () + 2);
				starAchivemtnOb [1].SetActive (true);
				SetValue_ForHit ();
				UnlockNext_LevelFun ();
				movesCount = 0;
				print ("2 star");
			} else if (movesCount == movetargettcout + 2) {
				LevelCompleteDB.SetActive (true);
 				LevelCompleteDB.transform.GetChild (1).transform.GetChild (0).gameObject.SetActive (true);

				PlayerPreManager.SetStarGainValu (PlayerPreManager.GetStarGainValu () + 1);
				starAchivemtnOb [0].SetActive (true);
				topsmallStarCollect [0].SetActive (true);
				SetValue_ForHit ();
				UnlockNext_LevelFun ();
				movesCount = 0;
				print ("1 star");
			}
			// Three or more moves over the target fail.
			if (movesCount >= movetargettcout + 3) {
				print ("level faild");
				forLevleFaild = true;
				levelFaildDd.SetActive (true);
			}
		}
	}
	// set value for collect hint after level complete for levels 10,20,30,40,50
	void SetValue_ForHit()
	{
		// One extra hint per completion at these levels. Replaying them grants it again.
		if (AppController.stLevel_id==10 || AppController.stLevel_id==20 || AppController.stLevel_id==30||AppController.stLevel_id==40 ||AppController.stLevel_id==50 ) {
			// set value hint value is 1
			PlayerPreManager.SetNew_Hint(PlayerPreManager.GetNew_Hit()+1);
			}
	}

	// best target value
	void Bestarget_fun ()
	{
		 newBesttarget= PlayerPreManager.GetCurrenttarget();

		 bestTargetcount =PlayerPreManager.GetBesttarget ();
		 // Fewer moves are better; 0 means nothing is saved yet.
		 if (newBesttarget > 0 && (bestTargetcount == 0 || newBesttarget < bestTargetcount)) {
			
			PlayerPreManager.Setbesttarget (newBesttarget);
		}
	}
	// if level is complete the player is given option to proceed further as per the unlocking level
	void UnlockNext_LevelFun ()
	{
		// On the newest unlocked level (or beyond), advance and raise the saved unlock count,
		// capped at 50. On an earlier level, only advance the id.
		if (AppController.stLevel_id >= PlayerPreManager.GetLevelNumber_Value ()) {
			// currently stage is 1 ,it is unlockled so it will unlock next stage
			if (AppController.stLevel_id < 50) {
			PlayerPreManager.SetLevelNumber_Value (PlayerPreManager.GetLevelNumber_Value () + 1);
			}
			// After level 50 the id is 51, so NextLevelPlay_Fun sends the player to scene 1.
			AppController.stLevel_id++;
		} else {
			AppController.stLevel_id++;
		}
	}
	bool forLevleFaild;
	
	
/* animation for tiles which are not to be displayed */
	void TileSheskaFunction()
	{
		GameObject Grid= GameObject.Find("Grid");
		GridTileArry =new GameObject[Grid.transform.childCount];
		// Marks which grid children are on AppController.path. pathTiles holds 16 entries, so the
		// grid must have no more than 16 children.
		for (int i=0; i<AppController.path.Count;i++)
		{
			for (int j =0; j<Grid.transform.childCount; j++)
			{
				GridTileArry[j]=Grid.transform.GetChild(j).gameObject;
				if((GameObject)AppController.path[i]==GridTileArry[j])
				{
					pathTiles[j]= GridTileArry[j].gameObject;
					break;
				}
				
			}
		}
		
		for (int i=0; i<GridTileArry.Length;i++)
		{
			// The search above stops at each path tile, so later slots may not be filled yet.
			GridTileArry[i]=Grid.transform.GetChild(i).gameObject;

			// Starts the animator of the first child on every occupied tile that is not on the
			// path.
			if(pathTiles[i]==null && GridTileArry[i].gameObject.transform.childCount > 0  && GridTileArry[i].gameObject!= null)
			{
				GridTileArry[i].gameObject.transform.GetChild(0).GetComponent<Animator>().enabled=true;
			}
		}
	}
	void Hmmmm()
	{
		
	}
	public static void StarCollectFuntoin(int pr_StarCounter)
	{
		starCollect += pr_StarCounter;
	}
	
	public static void MovesCount_fun(int pr_move)
	{
		movesCount += pr_move; 
		// Every move saves the running count as the current target. The next Start uses it to
		// update the best score.
		PlayerPreManager.Setcurrenttarget (movesCount);
	}
	//back to stage  selection
	public void BackToLevelSecltio(int Pr_sceneIndex)
	{
		
		SceneManager.LoadScene(Pr_sceneIndex);
		AppController.IsDialogShow=true;
	}
	// To replay current level
	public void ReplayCurrentLevel_Fun(GameObject obj)
	{
		obj.SetActive(false);
		// Completion had already advanced stLevel_id, so a replay after a win steps it back. After
		// a failure the id never changed.
		Application.LoadLevel(Application.loadedLevel);
		if(!forLevleFaild)
		{
			// forLevleFaild is per instance and starts false, which holds because the reload above
			// replaces this component.
			AppController.stLevel_id--;
		}
		AppController.IsDialogShow=false;
	}
	public void ReFresh_CurrentLevel()
	{
		Application.LoadLevel(Application.loadedLevel);
		AppController.IsDialogShow=false;

	}
	// Next level play
	public void NextLevelPlay_Fun(GameObject obj)
	{
		
		if (  AppController.stLevel_id <= 50 ) {
			AudioSource.PlayClipAtPoint(NextLevelSound, transform.position, 1.0f);
			AppController.IsDialogShow=false;
			// Scene 3 reloads with the already advanced stLevel_id.
			SceneManager.LoadScene (3);
			obj.SetActive (false);

		} else {
			SceneManager.LoadScene(1); 
		}

	}
	// Closing of pause dialog
	public void PlayBtn_PauseDbClose(GameObject obj)
	{
		obj.SetActive(false);
	}
	// force passes to level complete script
	public void ForecedToballReachedHome()
	{	
		
		LevelCompleteDB.SetActive (true);
		// Raises the unlock count to the new id; it never lowers it.
		AppController.stLevel_id++;
		PlayerPreManager.SetLevelNumber_Value (Math.Max (AppController.stLevel_id, PlayerPreManager.GetLevelNumber_Value ()));
		
		for (int i = 0; i < LevelCompleteDB.transform.GetChild (1).childCount; i++) {
			LevelCompleteDB.transform.GetChild (1).transform.GetChild (i).gameObject.SetActive (true);
			topsmallStarCollect [i].SetActive (true);
		}
	}
/* undo for the move immediately before the current move. ex. in first cycle,  complete tile sets are placed  and 
* in second cycle, the current tile set is placed in randomly and if undo is pressed, the curreent tile will be deleted
* and came back to its prvious position eg in 1"box tile.
* also handled cases when undo is pressed more than once 
*/
	public void Undo(){
		// Both stacks are popped together, so they must stay paired. Undo is blocked once a path
		// is found.
		if (AppController.LastCurrentTileObj.Count != 0 && AppController.LastTileobj.Count !=0 &&  !(ballcontorllingScript.hasFoundPath) )
		{
			GameObject lastCell = AppController.LastTileobj.Pop ();
			GameObject lastTile = AppController.LastCurrentTileObj.Pop ();
			// Puts the tile back under the parent it had before and at that parent's origin.
			lastTile.transform.parent = lastCell.transform;
			lastTile.transform.localPosition = new Vector3 (0f, 0f, 0f);
		}
	}
/* function to perform hint action; opens the purchase dialog when no hints are left */
	public void Hint_Fun()
	{
		if (PlayerPreManager.GetNew_Hit() > 0 ) {
			AudioSource.PlayClipAtPoint(HintApplaySound, transform.position, 1.0f);
			GridObj.GetComponent<Init_Tile_Data>().LevelComplete_Hint();
			// use up one hint
			PlayerPreManager.SetNew_Hint(PlayerPreManager.GetNew_Hit()-1);
			// The count was above 0 before one was taken, so it is at least 0 here. The text
			// updates on each use.
			if (PlayerPreManager.GetNew_Hit()>=0) {
				HintCollectText.text=PlayerPreManager.GetNew_Hit().ToString();

			}
		} else {
			InApp_DB.SetActive (true);
			AppController.IsDialogShow=true;
                                    
		}
	}
	
	// closing of a dialog, set isDialog false 
	public void Close_DB(GameObject obj)
	{
		obj.SetActive (false);
		AppController.IsDialogShow = false;

	}
	
}
