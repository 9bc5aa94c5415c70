// The start: does the Unity player's part for the game's scripts. It builds the start scene and
// Game1 in code, as the editor holds them (no art), runs the frames, clicks the buttons whose names
// are typed, one a line, and prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The layer of everything that blocks a step; the scripts' layerItem masks hold it.
    /// </summary>
    const int ItemLayer = 8;

    /// <summary>
    /// A board glyph for each object's name, the later ones drawn over the earlier.
    /// </summary>
    const string Glyphs = ".#wsaXEP";
    /// <summary>
    /// Names and Glyphs pair by index: Names[i] is drawn as Glyphs[i], so both must keep the same
    /// length and order; for example "Player" at index 7 draws 'P'.
    /// </summary>
    static readonly string[] Names = { "Floor", "OuterWall", "Wall", "Soda", "Apple", "Exit", "Enemy", "Player" };

    /// <summary>
    /// LoadScene only queues the scene. The first frame of Run builds Start at its end, and the
    /// later frames wake, start and update it before anything is printed.
    /// </summary>
    public static void Main()
    {
        AddScenes();
        SceneManager.LoadScene("Start");
        Run(0.25f);
        Console.WriteLine("legend: P player, E enemy, w inner wall, # outer wall, s soda, a apple, X exit, . floor");
        Print();
        // Reads until end of input. Each line, blank ones included, is followed by a quarter
        // second of frames and a fresh print, so a click's effects show after five frames.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (line.Trim() != "" && !Click(line.Trim()))
            {
                Console.WriteLine("no button to click: " + line.Trim());
            }
            Run(0.25f);
            Print();
        }
    }

    /// <summary>
    /// Shared with the tests, which call it after clearing the scene. AddScene stores by name, so a
    /// second call just replaces the same two entries.
    /// </summary>
    public static void AddScenes()
    {
        Engine.AddScene("Start", BuildStart);
        Engine.AddScene("Game1", BuildGame1);
    }

    /// <summary>
    /// Turns seconds into a rounded whole number of fixed 0.05 s frames: 0.25 gives 5 frames, 0.4
    /// gives 8, and 0.02 gives none.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Clicks the button of that name if it is active with its parents.
    /// </summary>
    public static bool Click(string name)
    {
        // FindObjectsOfType only yields components on objects active in the hierarchy. A button
        // under the hidden end panel is therefore not found, and Click returns false; with
        // duplicate names the first found wins.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == name);
        button?.onClick.Invoke();
        return button != null;
    }

    /// <summary>
    /// Prints every live Text. The board follows only while a Maps object is live, which holds in
    /// Game1 and not in Start; then come the names of the clickable buttons.
    /// </summary>
    static void Print()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        if (GameObject.Find("Maps") != null)
        {
            // Twelve rows of eight cells cover the map with its outer ring: positions x -1..6 and
            // y -1..10.
            char[][] board = Enumerable.Range(0, 12).Select(row => new string(' ', 8).ToCharArray()).ToArray();
            // The clone suffix is stripped so copies match Names; any other name gets kind -1,
            // sorts first and is skipped below.
            var kinds = UnityEngine.Object.FindObjectsOfType<Transform>().Select(tf => (tf, kind: Array.IndexOf(Names, tf.gameObject.name.Replace("(Clone)", ""))));
            foreach ((Transform tf, int kind) in kinds.OrderBy(item => item.kind))
            {
                // Flips y so the top row prints first: an outer wall at (-1,10) lands in row 0,
                // column 0, and the player at (0,0) in row 10, column 1.
                int x = (int)Math.Round(tf.position.x) + 1, y = 10 - (int)Math.Round(tf.position.y);
                if (kind >= 0 && x >= 0 && x < 8 && y >= 0 && y < 12)
                {
                    board[y][x] = Glyphs[kind];
                }
            }
            Console.WriteLine(string.Join(Environment.NewLine, board.Select(row => new string(row))));
        }
        Console.WriteLine("buttons: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Button>().Select(b => b.gameObject.name)));
    }

    /// <summary>
    /// Fields are assigned inside the scene build, which runs before the frame wakes the new
    /// objects, so they are in place for Awake.
    /// </summary>
    static void BuildStart()
    {
        GameObject audio = new GameObject("AudioManager");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>();
        开始Panel panel = new GameObject("开始Panel").AddComponent<开始Panel>();
        panel.button开始游戏 = Child<Button>(panel.transform, "start");
        panel.text = Child<Text>(panel.transform, "label");
    }

    static void BuildGame1()
    {
        // Maps is the parent the tests place items under, and the cue Print uses to draw the
        // board.
        new GameObject("Maps");
        Transform canvas = new GameObject("Canvas").transform;
        GameObject end = new GameObject("结束面板");
        end.transform.parent = canvas;
        // Inactive, so its restart, load and show buttons cannot be found by Click until the panel
        // is made active.
        end.SetActive(false);

        // The player is a scene object, not a prefab, so it exists once and wakes with the scene.
        GameObject player = Item("Player", "Player");
        Player script = player.AddComponent<Player>();
        script.colliderPlay = player.GetComponent<BoxCollider2D>();
        // Mask 256 matches layer 8, which Linecast tests with layerMask & 1 << layer, so only
        // objects built by Item block a step; Floor, built without Item, never does.
        script.layerItem = 1 << ItemLayer;
        script.aniPlayer = player.AddComponent<Animator>();
        script.audioPlay = player.AddComponent<AudioSource>();
        script.clipHurt = new AudioClip { name = "hurt" };
        script.clipFood = new AudioClip { name = "food" };
        script.buttonUp = Child<Button>(canvas, "up");
        script.buttonDown = Child<Button>(canvas, "down");
        script.buttonLeft = Child<Button>(canvas, "left");
        script.buttonRight = Child<Button>(canvas, "right");

        GameObject manager = new GameObject("GameManager");
        MapController map = manager.AddComponent<MapController>();
        // Prefab takes each template out of the scene's object list, so the template neither
        // shows, wakes nor blocks; only its instantiated copies take part.
        map.wallOutItem = Engine.Prefab(Item("OuterWall", "Untagged"));
        map.floorItem = Engine.Prefab(new GameObject("Floor"));
        map.wallArray = new[] { Engine.Prefab(Item("Wall", "Untagged")) };
        map.foodArray = new[] { Engine.Prefab(Item("Soda", "汽水")), Engine.Prefab(Item("Apple", "苹果")) };
        map.exit = Engine.Prefab(Item("Exit", "Exit"));
        GameObject enemy = Engine.Prefab(Item("Enemy", "Untagged"));
        Enemy enemyScript = enemy.AddComponent<Enemy>();
        // Instantiate rewires fields that point at the template's own components, so each enemy
        // copy's collider and animator fields point at that copy's own.
        enemyScript.colliderEnemy = enemy.GetComponent<BoxCollider2D>();
        enemyScript.layerItem = 1 << ItemLayer;
        enemyScript.aniEnemy = enemy.AddComponent<Animator>();
        map.enemyArray = new[] { enemy };

        GameManager game = manager.AddComponent<GameManager>();
        game.结束面板Go = end;
        game.button重新开始 = Child<Button>(end.transform, "restart");
        game.textDay = Child<Text>(canvas, "day");
        game.textFood = Child<Text>(canvas, "food");

        GameObject ads = new GameObject("广告");
        ads.AddComponent<广告Manager>();
        广告Controller controller = ads.AddComponent<广告Controller>();
        controller.button激励Load = Child<Button>(end.transform, "load");
        controller.button激励Show = Child<Button>(end.transform, "show");
        // Starts inactive, so Click cannot reach it even once the end panel is active.
        controller.button激励Show.gameObject.SetActive(false);
    }

    /// <summary>
    /// An object with a box collider on the item layer.
    /// </summary>
    static GameObject Item(string name, string tag)
    {
        // Layer 8 together with the BoxCollider2D makes the object a 1×1 obstacle for line casts
        // that use the scripts' masks.
        GameObject item = new GameObject(name) { tag = tag, layer = ItemLayer };
        item.AddComponent<BoxCollider2D>();
        return item;
    }

    /// <summary>
    /// The new() constraint is what AddComponent requires. The child is parented before its
    /// component is added, so it follows the parent's active state from the start.
    /// </summary>
    static T Child<T>(Transform parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child.AddComponent<T>();
    }
}
