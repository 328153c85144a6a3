/*
 * Plays the game headlessly through Host. Each test reads a level file into Host.Begin, then sends
 * text commands through Host.Run, such as "level 2 1", "swipe 1 1 up", "tap 2 0" or "frames 30".
 * It then checks the state text that Host.Run returns, the children of the grid cells, the game's
 * static fields, PlayerPrefs and the captured console. Several commands can go in one Run call,
 * which keeps only the last state. xUnit builds a new instance for each test, so the constructor's
 * reset runs before every one.
 */
using System;
using System.IO;
using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the start's scenes and input (Host), with the statics and PlayerPrefs reset.
public class GameTests
{
    /// <summary>
    /// Collects everything written to the console, Debug.Log lines included. Tests search it for
    /// messages such as "Authenticated True" or "Ad banner hidden".
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Three slides join the track on level 1 of level.txt: tile 5 goes from cell 5 up to cell 1,
    /// tile 10 from cell 3 left to cell 2, and tile 16 from cell 7 left to cell 6. That lights play
    /// on the path through cells 0, 1, 2, 6 and 10.
    /// </summary>
    static readonly string[] Solve = { "swipe 1 1 up", "swipe 3 0 left", "swipe 3 1 left" };

    public GameTests()
    {
        // Set before the other steps so that every later console line of this test lands in this
        // writer and none goes to the previous test's writer.
        Console.SetOut(output);
        DropKept();
        PlayerPrefs.DeleteAll();
        // Purchases stay unpaid and nothing is owned unless a test opts in by setting PaysInTests,
        // as the InApp tests do.
        OpenIAB.PaysInTests = false;
        OpenIAB.Owned.Clear();
        // With no platform, Social.localUser throws in these stubs, so any test that reads it
        // relies on Begin to install a platform.
        Social.Active = null;
        // The chained assignment sets both the level id and the mode id back to 1.
        AppController.stLevel_id = AppController.stMod_id = 1;
        AppController.IsDialogShow = AppController.isDialogue = false;
        GamContollerUI.starCollect = 0;
        Application.quitRequested = false;
        Application.openedURL = null;
    }

    /// <summary>
    /// Destroys the objects found by the names AdMob and InAppBilling. The InApp tests call it
    /// between Begins so that the next Begin or EngineHost.Load finds neither of the earlier ones.
    /// </summary>
    static void DropKept()
    {
        UnityEngine.Object.Destroy(GameObject.Find("AdMob"));
        UnityEngine.Object.Destroy(GameObject.Find("InAppBilling"));
    }

    /// <summary>
    /// The file is read from the working directory on every call, for example level.txt or
    /// turned.txt. A missing file throws FileNotFoundException before Host.Begin is reached.
    /// </summary>
    static void Begin(string file = "level.txt") => Host.Begin(File.ReadAllLines(file));

    /// <summary>
    /// Restarts the game and opens one level. For example, Level(2) sends "level 2 1", which is
    /// mode 2, level 1, and the returned text is the state right after the level loads.
    /// </summary>
    static string Level(int mode, int level = 1, string file = "level.txt")
    {
        Begin(file);
        return Host.Run($"level {mode} {level}");
    }

    /// <summary>
    /// Runs each command in order and returns only the last state, or an empty string when no
    /// commands are given.
    /// </summary>
    static string Run(params string[] lines)
    {
        string state = "";
        foreach (var line in lines) state = Host.Run(line);
        return state;
    }

    /// <summary>
    /// Cells are the grid's children in row order, four to a row. Cell 5 has 4 and 6 beside it and
    /// 1 and 9 above and below, so a command's column x and row y name cell y*4+x.
    /// </summary>
    static GameObject Cell(int i) => Host.grid.transform.GetChild(i).gameObject;
    /// <summary>
    /// Gives the id of the first child of cell i, which is the tile resting there. It matches the
    /// number in the board text, so Id(5) is 5 before any slide.
    /// </summary>
    static int Id(int i) => Cell(i).transform.GetChild(0).GetComponent<TileMovementScript>().tileId;

    // The ball reaches home with the given stars and moves, as play would leave them.
    static string Complete(int mode, int level, int stars = 0, int moves = 0)
    {
        Level(mode, level);
        GamContollerUI.starCollect = stars;
        GamContollerUI.movesCount = moves;
        GamContollerUI.isballReachedHome = true;
        return Run("frames 1");
    }

    /// <summary>
    /// On mode 2, level 1, cell 0 has no left neighbour and cell 15 has no down neighbour. The
    /// target of 3 moves matches the three slides in Solve.
    /// </summary>
    [Fact]
    public void Board_CellsKnowTheirNeighboursAndTilesStartInTheirCells()
    {
        Level(2);
        var cell = Cell(5).GetComponent<GridNeighboursfinding_script>();
        Assert.Equal(new[] { Cell(4), Cell(6), Cell(1), Cell(9) }, new[] { cell.leftNeighbour, cell.rightNeighbour, cell.upNeighbour, cell.downNeighbour });
        Assert.Null(Cell(0).GetComponent<GridNeighboursfinding_script>().leftNeighbour);
        Assert.Null(Cell(15).GetComponent<GridNeighboursfinding_script>().downNeighbour);
        Assert.Contains("  2  .  . 10\n  .  5  . 16\n  7  . 11  .\n", Host.State());
        Assert.Equal(3, GamContollerUI.movetargettcout);
    }

    /// <summary>
    /// The Hint, StarGain and BestScore prefs feed the hints, stars and best fields. Mode 1 shows
    /// no moves, target or best. The label marks the mode's place among four: *--- for mode 1 and
    /// -*-- for mode 2.
    /// </summary>
    [Fact]
    public void Hud_ShowsTheLevelAndEachModesDisplay()
    {
        PlayerPrefs.SetInt("Hint", 2);
        PlayerPrefs.SetInt("StarGain", 7);
        PlayerPrefs.SetInt("BestScore", 4);
        var state = Level(2, 5);
        Assert.Contains("level 5  moves 0  target 3  best 4  stars 7  hints 2", state);
        Assert.Contains("moves hud, label -*--", state);
        state = Run("level 1 5");
        Assert.Contains("level 5  moves   stars 7  hints 2", state);
        Assert.Contains("star mode hud, label *---", state);
    }

    [Fact]
    public void Slide_MovesATileIntoAnEmptyNeighbourAndCountsTheMove()
    {
        Level(2);
        Assert.Contains("  2  5  . 10\n  .  .  . 16", Run("swipe 1 1 up"));
        Assert.Equal(1, GamContollerUI.movesCount);
    }

    /// <summary>
    /// A drag of 0.5 world units moves nothing. "swipe 3 1 up" runs into tile 10 in cell 3, and
    /// "swipe 3 0 right" would leave the board. In mode 1 the slide does happen, but the move count
    /// stays at 0.
    /// </summary>
    [Fact]
    public void Slide_NoMoveUnderTheThresholdIntoATileOffTheBoardOrUncountedInStarMode()
    {
        var board = Level(2);
        EngineHost.SetInput(TouchPhase.Began, new Vector3(1, -1));
        EngineHost.Frame();
        EngineHost.SetInput(TouchPhase.Ended, new Vector3(1.5f, -1));
        EngineHost.Frame();
        Assert.Equal(board, Run("swipe 3 1 up", "swipe 3 0 right"));
        Assert.Equal(0, GamContollerUI.movesCount);
        Run("level 1 1", "swipe 1 1 up");
        Assert.Equal(5, Id(1));
        Assert.Equal(0, GamContollerUI.movesCount);
    }

    /// <summary>
    /// In mode 4 on turned.txt, three taps and two slides give a move count of 5, so each tap and
    /// each slide here counts as one move.
    /// </summary>
    [Fact]
    public void Turn_ATapTurnsTheTileAndADragSlidesIt()
    {
        Level(4, 1, "turned.txt");
        Run("tap 1 0", "tap 2 0", "swipe 2 1 right");
        Assert.Equal(new[] { 5, 10, 15 }, new[] { Id(1), Id(2), Id(7) });
        Assert.Contains("play button lit", Run("swipe 3 1 left", "tap 2 1"));
        Assert.Equal(5, GamContollerUI.movesCount);
    }

    /// <summary>
    /// Each round taps cells 1, 2 and 6 once, and a turn changes the tile's id. Cell 1 alternates
    /// between 5 and 6, while cell 2 goes through 10, 8, 7 and 9.
    /// </summary>
    [Fact]
    public void Turn_TheTableCyclesBackAfterFourQuarterTurns()
    {
        Level(4, 1, "turned.txt");
        var seen = Enumerable.Range(0, 4).Select(_ => { Run("tap 1 0", "tap 2 0", "tap 2 1"); return (Id(1), Id(2), Id(6)); }).ToArray();
        Assert.Equal(new[] { (5, 10, 16), (6, 8, 15), (5, 7, 16), (6, 9, 15) }, seen);
    }

    /// <summary>
    /// path is read through Cast as cell objects in order. After Solve it runs through cells 0, 1,
    /// 2, 6 and 10.
    /// </summary>
    [Fact]
    public void PathSearch_LightsPlayOnlyWhenTheTrackJoinsStartToEnd()
    {
        Level(2);
        Assert.Contains("play button not lit", Run(Solve[0], Solve[1]));
        Assert.Contains("play button lit", Run(Solve[2]));
        Assert.Equal(new[] { 0, 1, 2, 6, 10 }.Select(Cell), AppController.path.Cast<GameObject>());
    }

    /// <summary>
    /// Undo puts tile 5 back and leaves cell 1 empty. Once the path is complete, undo leaves tile
    /// 16 in cell 6, where the third slide moved it.
    /// </summary>
    [Fact]
    public void Undo_TakesBackTheLastSlideButNotOnceAPathIsFound()
    {
        Level(2);
        Run("swipe 1 1 up", "undo");
        Assert.Equal(5, Id(5));
        Assert.Equal(0, Cell(1).transform.childCount);
        Run(Solve);
        Run("undo");
        Assert.Equal(16, Id(6));
    }

    [Fact]
    public void Play_TheBallRollsTheTrackCollectsTheStarAndIsEaten()
    {
        Level(2);
        Run(Solve);
        Assert.Contains("dialog LevelComplete", Run("play"));
        Assert.Equal(1, GamContollerUI.starCollect);
        Assert.False(Host.ball.gameObject.activeSelf);
        // A tile and a star on the last tile of the path leave the end as the ball's target.
        Run("replay", "swipe 1 1 up", "swipe 3 0 left", "swipe 3 1 left");
        // Each object gets its tag before its box collider is added, and both sit at the position
        // of cell 10, the last cell of the path. The run must then log nothing containing
        // OutOfRange.
        foreach (var tag in new[] { "Tile", "Star" })
            new GameObject(tag) { tag = tag }.AddComponent<BoxCollider2D>().transform.position = Cell(10).transform.position;
        Assert.Contains("dialog LevelComplete", Run("play"));
        Assert.DoesNotContain("OutOfRange", output.ToString());
    }

    /// <summary>
    /// In mode 1, the one star on the path earns one star, which becomes the StarGain total. Level
    /// 2 is unlocked and saved.
    /// </summary>
    [Fact]
    public void LevelComplete_GivesStarsUnlocksTheNextLevelAndKeepsTheStarTotal()
    {
        Level(1);
        Run(Solve);
        Assert.Contains("dialog LevelComplete stars *--, achievement *--", Run("play"));
        Assert.Equal(1, PlayerPrefs.GetInt("StarGain"));
        Assert.Equal(2, AppController.stLevel_id);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
    }

    /// <summary>
    /// Mode 1 scores by stars collected, and 0 stars fails. Mode 2 scores by moves against a target
    /// of 3: 3 moves give ***, 4 give **-, 5 give *-- and 6 fail, which is why the loop uses
    /// shown[2 - over].
    /// </summary>
    [Fact]
    public void LevelComplete_StarsForStarsCollectedAndForMovesOverTheTarget()
    {
        string[] shown = { "*--, achievement *--\ntop stars *--", "**-, achievement -*-\ntop stars **-", "***, achievement --*\ntop stars ***" };
        for (int n = 1; n <= 3; n++)
            Assert.Contains("dialog LevelComplete stars " + shown[n - 1], Complete(1, 1, stars: n));
        Assert.Contains("dialog LevelFailed", Complete(1, 1, stars: 0));
        for (int over = 0; over < 3; over++)
            Assert.Contains("dialog LevelComplete stars " + shown[2 - over], Complete(2, 1, moves: 3 + over));
        Assert.Contains("dialog LevelFailed", Complete(2, 1, moves: 6));
    }

    /// <summary>
    /// The three extra slides move tile 7 from cell 8 down, back up and down again, so Solve ends
    /// at 6 moves, three over the target of 3.
    /// </summary>
    [Fact]
    public void LevelFailed_ThreeMovesOverTheTarget()
    {
        Level(3);
        Run("swipe 0 2 down", "swipe 0 3 up", "swipe 0 2 down");
        Run(Solve);
        var state = Run("play");
        Assert.Contains("dialog LevelFailed", state);
        Assert.DoesNotContain("LevelComplete", state);
    }

    /// <summary>
    /// The saved level rises only when the newest level is completed: completing level 2 sets
    /// stLevel_id to 3 but keeps the saved 5. After level 50, stLevel_id is 51 while the save stays
    /// at 50, and next goes to scene 1.
    /// </summary>
    [Fact]
    public void LevelComplete_UnlocksOnTheNewestLevelOnlyAndUpTo50()
    {
        PlayerPreManager.SetLevelNumber_Value(4);
        Complete(2, 4);
        Assert.Equal((5, 5), (AppController.stLevel_id, PlayerPreManager.GetLevelNumber_Value()));
        Complete(2, 2);
        Assert.Equal((3, 5), (AppController.stLevel_id, PlayerPreManager.GetLevelNumber_Value()));
        PlayerPreManager.SetLevelNumber_Value(49);
        Complete(2, 49);
        Assert.Contains("level 50", Run("next"));
        Complete(2, 50);
        Assert.Equal((51, 50), (AppController.stLevel_id, PlayerPreManager.GetLevelNumber_Value()));
        Assert.Contains("level 50", Run("replay"));
        Complete(2, 50);
        Assert.StartsWith("scene 1", Run("next"));
    }

    /// <summary>
    /// Completing level 11 grants no hint, while levels 10 and 50 grant one each, 2 in all.
    /// </summary>
    [Fact]
    public void LevelComplete_GrantsAHintOnlyAtLevels10To50()
    {
        Complete(2, 11);
        Assert.Equal(0, PlayerPreManager.GetNew_Hit());
        Complete(2, 10);
        Complete(2, 50);
        Assert.Equal(2, PlayerPreManager.GetNew_Hit());
    }

    /// <summary>
    /// A target lower than the stored best replaces it, so 3 beats 5, while a higher one such as 7
    /// leaves 5 in place.
    /// </summary>
    [Fact]
    public void Best_IsKeptOnlyWhenBeatenByFewerMoves()
    {
        PlayerPreManager.Setcurrenttarget(5);
        Assert.Contains("best 5", Level(2));
        PlayerPreManager.Setcurrenttarget(7);
        Assert.Contains("best 5", Level(2));
        PlayerPreManager.Setcurrenttarget(3);
        Assert.Contains("best 3", Level(2));
    }

    /// <summary>
    /// With one hint, the board is set to the layout Solve produces and play lights up. With no
    /// hints left, a hint opens the in-app dialog instead.
    /// </summary>
    [Fact]
    public void Hint_UsesOneAndCompletesTheBoardOrOpensTheInAppDialog()
    {
        PlayerPreManager.SetNew_Hint(1);
        Level(2);
        var state = Run("hint");
        Assert.Contains("  2  5 10  .\n  .  . 16  .\n  7  . 11  .", state);
        Assert.Contains("hints 0", state);
        Assert.Contains("play button lit", state);
        Assert.Contains("dialog InAppDialog", Run("hint"));
        Assert.True(AppController.IsDialogShow);
    }

    /// <summary>
    /// Back opens and closes the pause dialog, and resume closes it too. While the in-app dialog
    /// from a hint with none left is showing, back does not pause.
    /// </summary>
    [Fact]
    public void Pause_EscapeTogglesItUnlessADialogIsShown()
    {
        Level(2);
        Assert.Contains("dialog Pause", Run("back"));
        Assert.DoesNotContain("dialog Pause", Run("back"));
        Run("back");
        Assert.DoesNotContain("dialog Pause", Run("resume"));
        Run("hint");
        Assert.DoesNotContain("dialog Pause", Run("back"));
    }

    /// <summary>
    /// Level 2 starts with the same first rows as level 1, and refresh undoes the slide. Force
    /// gives *** but raises the saved level to 3 only when used on the newest level.
    /// </summary>
    [Fact]
    public void DialogButtons_ReplayNextRefreshForceCloseAndLevels()
    {
        Level(2);
        Run(Solve);
        Run("play");
        Assert.Contains("level 1", Run("replay"));
        Assert.Equal(1, AppController.stLevel_id);
        Run(Solve);
        Run("play");
        Assert.Contains("  2  .  . 10\n  .  5  . 16", Run("next"));
        Assert.Contains("level 2", Run("swipe 1 1 up", "refresh"));
        Assert.Equal(5, Id(5));
        Assert.Contains("dialog LevelComplete stars ***", Run("force"));
        Assert.Equal(3, PlayerPreManager.GetLevelNumber_Value());
        Run("level 2 1", "force");
        Assert.Equal(3, PlayerPreManager.GetLevelNumber_Value());
        Assert.DoesNotContain("dialog", Run("close"));
        Assert.StartsWith("scene 2", Run("levels"));
    }

    /// <summary>
    /// The ball has radius 0.5 and moves 0.1 per frame, so it overlaps the star's unit box from the
    /// first frame, since 0.9 &lt; 1, and passes it within 30 frames. The trigger counts once, and
    /// the destroyed star converts to false.
    /// </summary>
    [Fact]
    public void StarTrigger_CountsTheBallOnce()
    {
        Begin();
        var star = new GameObject("Star");
        star.AddComponent<BoxCollider2D>().isTrigger = true;
        star.AddComponent<StarCollect_TrigerScript>();
        star.transform.position = new Vector3(10, 1);
        var ball = new GameObject("Ball") { tag = "Ball" };
        ball.transform.position = new Vector3(10, 0);
        ball.AddComponent<CircleCollider2D>();
        ball.AddComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
        Run("frames 30");
        Assert.Equal(1, GamContollerUI.starCollect);
        Assert.False(star);
    }

    /// <summary>
    /// A press on the ball pushes it upward. Two unit boxes touch once the ball's y passes 2, and
    /// the hit destroys the star and counts it.
    /// </summary>
    [Fact]
    public void TestBall_AClickPushesItUpIntoAStar()
    {
        Begin();
        var ball = new GameObject("TestBall");
        ball.transform.position = new Vector3(10, 0);
        ball.AddComponent<BoxCollider2D>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<testScript>();
        var star = new GameObject("Star") { tag = "Star" };
        star.transform.position = new Vector3(10, 3);
        star.AddComponent<BoxCollider2D>();
        EngineHost.SetInput(TouchPhase.Began, new Vector3(10, 0));
        Run("frames 30");
        Assert.False(star);
        Assert.Equal(1, GamContollerUI.starCollect);
    }

    /// <summary>
    /// Begin sets an aspect of 0.5625, which is 9/16, and keeps the screen awake. On the start
    /// scene, back toggles the rate-us dialog, and from the levels scene (scene 2) it returns to
    /// scene 1.
    /// </summary>
    [Fact]
    public void BackKey_TogglesRateUsQuitsFromItAndLeavesOtherScenes()
    {
        Begin();
        Assert.Equal(0.5625f, Camera.main.aspect);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Contains("rate-us dialog open", Run("back"));
        Assert.Contains("rate-us dialog closed", Run("back"));
        Run("level 2 1", "levels");
        Assert.StartsWith("scene 1", Run("back"));
        Run("back", "quit");
        Assert.True(Application.quitRequested);
    }

    /// <summary>
    /// With isDialogue set, back opens nothing. Once Rated is 1, back quits at once. Inside a
    /// level, scene 3, back stays on that scene.
    /// </summary>
    [Fact]
    public void BackKey_QuitsOnceRatedAndDoesNothingWithADialogueOrWhenNotAllowed()
    {
        Begin();
        AppController.isDialogue = true;
        Assert.Contains("rate-us dialog closed", Run("back"));
        AppController.isDialogue = false;
        PlayerPrefs.SetInt("Rated", 1);
        Assert.Contains("rate-us dialog closed", Run("back"));
        Assert.True(Application.quitRequested);
        Assert.StartsWith("scene 3", Run("level 2 1", "back"));
    }

    [Fact]
    public void MoreGames_OpensTheStoreSearch()
    {
        Begin();
        Run("more");
        Assert.StartsWith("market://search", Application.openedURL);
    }

    /// <summary>
    /// While the rate-us dialog opened by back is showing, more opens no URL and leaderboard logs
    /// nothing.
    /// </summary>
    [Fact]
    public void MoreGamesAndLeaderboard_DoNothingWhileTheDialogIsOpen()
    {
        Begin();
        Run("back", "more", "leaderboard");
        Assert.Null(Application.openedURL);
        Assert.DoesNotContain("Leaderboard", output.ToString());
    }

    /// <summary>
    /// Social.Active is null after the constructor, so reading localUser without an exception shows
    /// that Begin installed a platform and signed in.
    /// </summary>
    [Fact]
    public void SignIn_AtStart()
    {
        Begin();
        Assert.Contains("Authenticated True", output.ToString());
        Assert.True(Social.localUser.authenticated);
    }

    /// <summary>
    /// The stored best is 9, yet the first Begin's leaderboard shows 0 and the second shows 9. The
    /// output keeps the lines from both runs.
    /// </summary>
    [Fact]
    public void Leaderboard_ReportsTheBestScoreOnEnableWhenSignedInAndShowsIt()
    {
        PlayerPrefs.SetInt("BestScore", 9);
        Begin();
        Run("leaderboard");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 0", output.ToString());
        Begin();
        Run("leaderboard");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 9", output.ToString());
    }

    /// <summary>
    /// A paid 10000-coin pack adds 5 hints and is consumed, so nothing stays owned.
    /// </summary>
    [Fact]
    public void InApp_APaidCoinPackGrantsHintsAndIsConsumed()
    {
        OpenIAB.PaysInTests = true;
        Begin();
        Run("buy buy_10000_coins");
        Assert.Equal(5, PlayerPreManager.GetNew_Hit());
        Assert.Empty(OpenIAB.Owned);
    }

    /// <summary>
    /// The three coin packs add 15 hints together, buy_pro only removes ads, and premium_pack adds
    /// 5 hints and removes ads. Both buy_pro and premium_pack stay owned.
    /// </summary>
    [Fact]
    public void InApp_NothingBeforeBillingOrUnpaidAndEachPaidKindGrants()
    {
        Begin();
        DropKept();
        // Loads scene 1 with the billing object gone, so neither the direct PurchaseCall nor the
        // buy command grants anything.
        EngineHost.Load(1);
        Host.inApp.PurchaseCall(InAppBtn.SKU_50000_COINS);
        Run("buy " + InAppBtn.SKU_50000_COINS);
        Assert.Equal(0, PlayerPreManager.GetNew_Hit());
        OpenIAB.PaysInTests = true;
        Run("buy buy_50000_coins", "buy buy_100000_coins", "buy buy_1000000_coins");
        Assert.Equal(15, PlayerPreManager.GetNew_Hit());
        Run("buy buy_pro");
        Assert.Equal((15, 1), (PlayerPreManager.GetNew_Hit(), PlayerPrefs.GetInt("RemoveAds")));
        PlayerPrefs.SetInt("RemoveAds", 0);
        Run("buy premium_pack");
        Assert.Equal((20, 1), (PlayerPreManager.GetNew_Hit(), PlayerPrefs.GetInt("RemoveAds")));
        // Split gives one piece more than there are matches, so this counts two banner-hidden
        // messages.
        Assert.Equal(2, output.ToString().Split("Ad banner hidden").Length - 1);
        Assert.Equal(new[] { "buy_pro", "premium_pack" }, OpenIAB.Owned.Select(p => p.Sku));
    }

    /// <summary>
    /// At Begin, the owned buy_pro turns ads off and the owned coin pack is consumed without adding
    /// hints. A later Begin restores premium_pack the same way.
    /// </summary>
    [Fact]
    public void InApp_TheInventoryRestoresPremiumAndProAndConsumesCoinPacks()
    {
        OpenIAB.PaysInTests = true;
        OpenIAB.purchaseProduct(InAppBtn.SKU_BUY_PRO);
        OpenIAB.purchaseProduct(InAppBtn.SKU_10000_COINS);
        Begin();
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("RemoveAds"), PlayerPreManager.GetNew_Hit()));
        Assert.Equal(new[] { "buy_pro" }, OpenIAB.Owned.Select(p => p.Sku));
        DropKept();
        OpenIAB.Owned.Clear();
        OpenIAB.purchaseProduct(InAppBtn.SKU_PREMIUM_PACK);
        PlayerPrefs.SetInt("RemoveAds", 0);
        Begin();
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal(2, output.ToString().Split("Ad banner hidden").Length - 1);
    }

    [Fact]
    public void Logo_StartsTheModeButtonsAnimation()
    {
        Begin();
        Assert.Contains("mode buttons animating", Run("logo"));
    }

    /// <summary>
    /// Ten frames move the offset by 0.048, which is 0.0048 per frame, or 0.24 per second at the
    /// stubs' 0.02-second frame.
    /// </summary>
    [Fact]
    public void Background_ScrollsEveryFrame()
    {
        Begin();
        Assert.Contains("background offset 0.048", Run("frames 10"));
    }
}
