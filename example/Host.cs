// The start: it does the engine's part for the scripts in src/. It builds the scenes, runs frames and turns
// typed lines into the player's touches, keys and button presses; the scripts do the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// These statics hold what Menu and Level build, so that the commands and State can reach it.
    /// After a scene change they still point at the old, destroyed objects, which is why State
    /// tests grid and rateUs as bools first.
    /// </summary>
    public static GamContollerUI ui;
    public static ballcontorllingScript ball;
    public static GameObject grid, rateUs, modeButtons;
    public static InAppBtn inApp;
    /// <summary>
    /// The level file's non-blank lines are kept from Begin, so every load of scene 3 builds the
    /// same level again.
    /// </summary>
    static string[] level;
    static EscapeScript escape;
    static MoreGames moreGames;
    static ShowLeaderBoard leaderBoard;
    static logoButtonAnimController logo;
    static RawImage background;

    public static void Main(string[] args)
    {
        // args[0] is the path of the level file. The state after the opening frames is printed
        // before the first typed line.
        Begin(File.ReadAllLines(args[0]));
        Console.WriteLine(State());
        string line;
        // Reading stops at the end of input, or once Application.quitRequested is set; the flag is
        // checked before each line.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
    }

    // Registers the scenes and opens the main menu. Scene 2, the level selection, holds only its back key.
    public static void Begin(string[] levelLines)
    {
        // Whitespace-only lines are dropped wherever they fall, so level[0] is the move target and
        // each later line is one tile.
        level = levelLines.Where(l => l.Trim() != "").ToArray();
        // EngineHost.Load runs each builder after the old scene's objects are gone; index 3 is the
        // level, which the "level" command asks for.
        EngineHost.Register(1, Menu);
        EngineHost.Register(2, () => { Camera(); new GameObject("Back").AddComponent<EscapeScript>().GoToLevel = 1; });
        EngineHost.Register(3, Level);
        EngineHost.Load(1);
        // Three frames give the new scripts their Start and two Updates before the first State is
        // printed.
        Frames(3);
    }

    /// <summary>
    /// Each entry pairs a first word with the scene it needs and its action; scene 0 means any
    /// scene. Each action gets every word, w[0] included, so its arguments start at w[1]. In the
    /// swipe table y grows upward, so "down" is -1; a direction word not in the table throws
    /// KeyNotFoundException, which Run reports. The dialog buttons go through OnDialog and act on
    /// whichever dialog is open. "back" spends two frames, escape going down and then coming up,
    /// with the pointer up.
    /// </summary>
    static readonly Dictionary<string, (int scene, Action<string[]> act)> commands = new Dictionary<string, (int, Action<string[]>)>
    {
        // "level 2 7" sets mode 2 and level 7 in the statics that scene 3's scripts read, then
        // asks for scene 3.
        ["level"] = (0, w => { AppController.stMod_id = int.Parse(w[1]); AppController.stLevel_id = int.Parse(w[2]); SceneManager.LoadScene(3); }),
        ["swipe"] = (3, w => Touch(w, new Dictionary<string, Vector3> { ["left"] = new Vector3(-1, 0), ["right"] = new Vector3(1, 0), ["up"] = new Vector3(0, 1), ["down"] = new Vector3(0, -1) }[w[3]])),
        ["tap"] = (3, w => Touch(w, Vector3.zero)),
        ["play"] = (3, w => Play()),
        ["hint"] = (3, w => ui.Hint_Fun()),
        ["undo"] = (3, w => ui.Undo()),
        ["resume"] = (3, w => ui.PlayBtn_PauseDbClose(ui.PauseDb)),
        ["next"] = (3, w => OnDialog(d => ui.NextLevelPlay_Fun(d))),
        ["replay"] = (3, w => OnDialog(ui.ReplayCurrentLevel_Fun)),
        ["refresh"] = (3, w => ui.ReFresh_CurrentLevel()),
        ["levels"] = (3, w => ui.BackToLevelSecltio(2)),
        ["close"] = (3, w => OnDialog(ui.Close_DB)),
        ["force"] = (3, w => ui.ForecedToballReachedHome()),
        ["more"] = (1, w => moreGames.Clicked()),
        ["leaderboard"] = (1, w => leaderBoard.Clicked()),
        ["logo"] = (1, w => logo.AnimationController()),
        ["quit"] = (1, w => { if (rateUs.activeSelf) escape.ApplicationQuite(); else Console.WriteLine("the rate-us dialog is not open"); }),
        ["back"] = (0, w => { Frame(TouchPhase.Canceled, Input.mousePosition, true); Frame(TouchPhase.Canceled, Input.mousePosition, false, true); }),
        ["buy"] = (0, w => inApp.PurchaseCall(w[1])),
        ["frames"] = (0, w => Frames(int.Parse(w[1]))),
    };

    // Runs one typed line, then the frames it takes, and returns what the player sees.
    public static string Run(string line)
    {
        // Repeated spaces give no empty words, and a blank line only reprints the state.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return State();
        if (!commands.TryGetValue(w[0], out var command))
            Console.WriteLine("unknown command: " + w[0]);
        else if (command.scene != 0 && command.scene != Application.loadedLevel)
            Console.WriteLine(w[0] + ": scene " + Application.loadedLevel + " has nothing for it");
        else
        {
            // Only argument errors are caught. "swipe 1" fails reading w[3] with
            // IndexOutOfRangeException and "frames x" fails with FormatException; any other
            // exception ends Main.
            try { command.act(w); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException) { Console.WriteLine("see README for " + w[0]); }
            // These frames run after every known command allowed in this scene, even one that
            // failed, so that its effects and any scene load happen before State reads.
            Frames(3);
        }
        return State();
    }

    /// <summary>
    /// EngineHost.Frame resets the input to a raised pointer at its end, so this input lasts
    /// exactly one frame.
    /// </summary>
    static void Frame(TouchPhase pointer, Vector3 at, bool escapeDown = false, bool escapeUp = false)
    {
        EngineHost.SetInput(pointer, at, escapeDown, escapeUp);
        EngineHost.Frame();
    }

    /// <summary>
    /// These frames bring no input of their own: the pointer stays up where it was and escape is
    /// not pressed.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineHost.Frame();
    }

    // The pointer goes down over cell COL ROW, then comes up moved by one cell or not.
    static void Touch(string[] w, Vector3 move)
    {
        // The column goes to x and the row to negative y, so row numbers grow down the screen;
        // "tap 2 1" puts the pointer at (2, -1).
        var at = new Vector3(int.Parse(w[1]), -int.Parse(w[2]));
        // Down, held and up on three frames, which Utility.getTouched_Phase2D reads as Began,
        // Moved and Ended; the last two frames are at the moved spot.
        Frame(TouchPhase.Began, at);
        Frame(TouchPhase.Moved, at + move);
        Frame(TouchPhase.Ended, at + move);
    }

    // The play button works only while it is interactable; then frames run until a dialog opens.
    static void Play()
    {
        if (!ui.playBtnFor.GetComponent<Button>().interactable)
        {
            Console.WriteLine("the play button is not lit");
            return;
        }
        ball.StartMovement();
        // This runs at most 1000 frames, ending on the first frame after which any of the four
        // dialogs is active; Run then adds its three.
        for (int i = 0; i < 1000 && OpenDialog() == null; i++) EngineHost.Frame();
    }

    /// <summary>
    /// The order matters: OpenDialog takes the first active dialog, and State skips LevelComplete
    /// because it prints that one with its stars.
    /// </summary>
    static GameObject[] Dialogs() => new[] { ui.LevelCompleteDB, ui.levelFaildDd, ui.InApp_DB, ui.PauseDb };

    static GameObject OpenDialog() => Dialogs().FirstOrDefault(d => d.activeSelf);

    static void OnDialog(Action<GameObject> button)
    {
        if (OpenDialog() is GameObject dialog) button(dialog);
        else Console.WriteLine("no dialog is open");
    }

    /// <summary>
    /// Setting parent keeps the world position, so the new object stays at the world origin
    /// wherever the parent is. Scripts added later to an object made inactive here get Awake and
    /// OnEnable only when the object is first activated.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    static void Camera()
    {
        // The MainCamera tag is what Unity's Camera.main looks for, and Utility uses Camera.main
        // to turn the pointer into a world point.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
    }

    static void Menu()
    {
        Camera();
        // Menu runs on every load of scene 1. AdMob is kept across loads, so this check makes it
        // and InAppBilling only the first time.
        if (GameObject.Find("AdMob") == null)
        {
            var ad = new GameObject("AdMob");
            ad.AddComponent<GoogleMobileAdsDemoScript>();
            UnityEngine.Object.DontDestroyOnLoad(ad);
            inApp = new GameObject("InAppBilling").AddComponent<InAppBtn>();
        }
        // The rate-us dialog starts closed. Its closeDb sets isDb only when something activates
        // the dialog, and the "quit" command checks activeSelf the same way.
        rateUs = Make("RateUs", null, false);
        rateUs.AddComponent<closeDb>();
        escape = new GameObject("Escape").AddComponent<EscapeScript>();
        escape.isMainMenu = true;
        escape.rateUsDialog = rateUs;
        var more = Make("MoreGames");
        more.transform.position = new Vector3(0, -6);
        more.AddComponent<BoxCollider2D>();
        moreGames = more.AddComponent<MoreGames>();
        leaderBoard = new GameObject("Leaderboard").AddComponent<ShowLeaderBoard>();
        new GameObject("SignIn").AddComponent<PSActivate>();
        modeButtons = new GameObject("ModeButtons");
        // The animator starts disabled, so State reports the mode buttons as still until something
        // enables it.
        modeButtons.AddComponent<Animator>().enabled = false;
        logo = new GameObject("Logo").AddComponent<logoButtonAnimController>();
        logo.ModeBtns = modeButtons;
        var wave = new GameObject("Background");
        // State prints this RawImage's uvRect.y as the background offset.
        background = wave.AddComponent<RawImage>();
        wave.AddComponent<waveMovement>();
    }

    // The level file: the move target, then one tile a line: type, id, start cell, complete cell, complete id.
    static void Level()
    {
        Camera();
        new GameObject("Escape").AddComponent<EscapeScript>().BackAllowd = false;
        // The template cell stays active at the scene root with no parent, so its own Nearest
        // lookups all give null.
        var cell = new GameObject("Cell");
        cell.AddComponent<GridNeighboursfinding_script>();
        // The Grid is made inactive and activated only at the end of this block. That way
        // Init_Tile_Data's Awake, which copies moveTarget to GamContollerUI, runs after moveTarget
        // and the arrays are set.
        grid = Make("Grid", null, false);
        var generator = grid.AddComponent<gridgenreator>();
        // This asks for 4 by 4 cells one unit apart; State draws the board only once the Grid has
        // 16 children.
        generator.xRows = generator.yColum = 4;
        generator.xOffset = generator.yOffset = 1;
        generator.tile = cell;
        var data = grid.AddComponent<Init_Tile_Data>();
        // Every line after the first splits into type, id, start cell, complete cell and complete
        // id; "StartTile 2 0 0 2" is a start tile with id 2 that starts and belongs in cell 0 with
        // id 2.
        var rows = level.Skip(1).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
        data.moveTarget = int.Parse(level[0]);
        // The arrays share indexes: tile i starts in cell startCell[i] and belongs in
        // completeCell[i] with id completeId[i].
        data.tiles = rows.Select(Tile).ToArray();
        data.startCell = rows.Select(r => int.Parse(r[2])).ToArray();
        data.completeCell = rows.Select(r => int.Parse(r[3])).ToArray();
        data.completeId = rows.Select(r => int.Parse(r[4])).ToArray();
        grid.SetActive(true);

        // ui is added to an active object, so its Awake and OnEnable run here, before any of the
        // fields below are set; only its Start, on the next frame, sees them.
        ui = new GameObject("GameController").AddComponent<GamContollerUI>();
        ui.GridObj = grid;
        ui.LeveNoTex = Text("level");
        ui.movetex = Text("moves");
        ui.targetTex = Text("target");
        ui.bestTargetex = Text("best");
        ui.starCountTex = Text("stars");
        ui.HintCollectText = Text("hints");
        ui.hud = new GameObject("Hud");
        ui.hud.AddComponent<SpriteRenderer>();
        ui.imgStarMode = new Sprite { name = "star mode hud" };
        ui.imgOtherModes = new Sprite { name = "moves hud" };
        ui.LevelCompleteDB = Make("LevelComplete", null, false);
        // Banner is made first so that Stars is child 1, where State reads the three stars.
        Make("Banner", ui.LevelCompleteDB.transform);
        var stars = Make("Stars", ui.LevelCompleteDB.transform);
        Many("Star", 3, stars.transform);
        ui.levelFaildDd = Make("LevelFailed", null, false);
        ui.InApp_DB = Make("InAppDialog", null, false);
        ui.PauseDb = Make("Pause", null, false);
        ui.playBtnFor = new GameObject("Play");
        ui.playBtnFor.AddComponent<Button>();
        ui.playBtnFor.AddComponent<Animator>();
        // Many names objects with a suffix starting at 1, as ModeLabel1 to ModeLabel4, and makes
        // them all inactive.
        ui.levelNameSprite = Many("ModeLabel", 4);
        ui.starAchivemtnOb = Many("Achievement", 3);
        ui.topsmallStarCollect = Many("TopStar", 3);
    }

    static GameObject[] Many(string name, int count, Transform parent = null) =>
        Enumerable.Range(1, count).Select(i => Make(name + i, parent, false)).ToArray();

    /// <summary>
    /// Text objects start active, so State prints each one until a script deactivates it.
    /// </summary>
    static Text Text(string name) => new GameObject(name).AddComponent<Text>();

    static GameObject Tile(string[] row)
    {
        var tile = new GameObject("Tile");
        tile.AddComponent<Animator>();
        tile.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        var script = tile.AddComponent<TileMovementScript>();
        // The type word must match a TileType member name exactly, including case.
        script.tileType = Enum.Parse<TileMovementScript.TileType>(row[0]);
        script.tileId = int.Parse(row[1]);
        script.CanRotate = true;
        bool start = script.tileType == TileMovementScript.TileType.StartTile;
        bool end = script.tileType == TileMovementScript.TileType.EndTile;
        var marker = Make("Marker", tile.transform);
        // An end tile's marker is tagged END. Otherwise ids 15 and up, the star shapes, get Star
        // and the rest get Tile, so a track tile with id 17 gives Star.
        marker.tag = end ? "END" : script.tileId >= 15 ? "Star" : "Tile";
        if (!start) marker.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        Make("Track", tile.transform);
        if (start)
        {
            // The Start tag lets Init_Tile_Data find the start's cell for a new path search after
            // a hint. The Ball tag lets EatingMonsterParent find and hide the ball.
            tile.tag = "Start";
            var b = Make("Ball", tile.transform);
            b.tag = "Ball";
            b.AddComponent<CircleCollider2D>().radius = 0.1f;
            // If the level has more than one start tile, ball holds the last one's.
            ball = b.AddComponent<ballcontorllingScript>();
        }
        if (end) tile.AddComponent<EatingMonsterParent>();
        return tile;
    }

    /// <summary>
    /// One character per object: "*-*" means the first and third of three are active.
    /// </summary>
    static string Lit(IEnumerable<GameObject> objects) => string.Concat(objects.Select(o => o.activeSelf ? "*" : "-"));

    // What a player would see.
    public static string State()
    {
        var s = new StringBuilder("scene " + Application.loadedLevel + "\n");
        // grid is false once a scene load has destroyed it, and the board waits until the 16 cells
        // exist.
        if (Application.loadedLevel == 3 && grid && grid.transform.childCount == 16)
        {
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    // Cells are read in child order, so row 1, column 2 is child 6. A cell's first
                    // child is its tile, printed as its id padded to three places, or "  ." when
                    // the cell is empty.
                    var cell = grid.transform.GetChild(r * 4 + c);
                    s.Append(cell.childCount > 0 ? cell.GetChild(0).GetComponent<TileMovementScript>().tileId.ToString().PadLeft(3) : "  .");
                }
                s.Append('\n');
            }
            foreach (var t in new[] { ui.LeveNoTex, ui.movetex, ui.targetTex, ui.bestTargetex, ui.starCountTex, ui.HintCollectText })
                if (t.gameObject.activeSelf) s.Append(t.gameObject.name + " " + t.text + "  ");
            s.Append("\nplay button " + (ui.playBtnFor.GetComponent<Button>().interactable ? "lit" : "not lit"));
            // With no sprite set, the name comes out empty.
            s.Append(", " + ui.hud.GetComponent<SpriteRenderer>().sprite?.name + ", label " + Lit(ui.levelNameSprite));
            if (ui.LevelCompleteDB.activeSelf)
                s.Append("\ndialog LevelComplete stars " + Lit(ui.LevelCompleteDB.transform.GetChild(1).children()) + ", achievement " + Lit(ui.starAchivemtnOb));
            // LevelComplete, first in Dialogs, was printed above with its stars.
            foreach (var d in Dialogs().Skip(1).Where(d => d.activeSelf))
                s.Append("\ndialog " + d.name);
            s.Append("\ntop stars " + Lit(ui.topsmallStarCollect));
        }
        if (Application.loadedLevel == 1 && rateUs)
            s.Append("rate-us dialog " + (rateUs.activeSelf ? "open" : "closed") + ", mode buttons "
                + (modeButtons.GetComponent<Animator>().enabled ? "animating" : "still") + ", background offset " + background.uvRect.y.ToString("F3"));
        return s.ToString();
    }

    /// <summary>
    /// This extension method lists the stars under LevelComplete's child 1.
    /// </summary>
    static IEnumerable<GameObject> children(this Transform t) => Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject);
}
