/*
 * Checks the game's jobs end to end. Each test starts from an emptied scene and cleared
 * preferences, then loads a scene through SceneManager and Engine.Frame and drives it with
 * Program.Click and Program.Run. It reads results back from UI texts, object positions,
 * PlayerPrefs and the managers' static instances. Items are placed by instantiating the map's
 * prefab templates under Maps. Frame counts matter: a scene is built at the end of one frame and
 * started in the next, and Run turns seconds into 0.05 s frames.
 */
using System.Linq;
using System.Reflection;
using ByteDance.Union;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of shared/JOBS.md, through the example's scenes and the engine stand-in's
/// frames. The engine's state is static, so these run one at a time, each from an empty scene.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Destroy only marks objects, and the next Frame drops them from the engine's list. DeleteAll
    /// clears only the in-memory preferences; the saved file is untouched because Save is not
    /// called.
    /// </summary>
    public JobTests()
    {
        foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(go);
        }
        PlayerPrefs.DeleteAll();
        Program.AddScenes();
    }

    /// <summary>
    /// The scene loads at the end of one frame, and its behaviours start in the next.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Find only sees active objects, so this throws for a label under an inactive parent.
    /// </summary>
    static string Label(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Returns the position as a tuple so Assert.Equal compares both coordinates; for example, one
    /// step up from (0,0) gives (0f, 1f).
    /// </summary>
    static (float, float) Cell(Component c) => (c.transform.position.x, c.transform.position.y);

    static MapController Map => GameManager.Instance.GetComponent<MapController>();

    /// <summary>
    /// Instantiate wakes the copy at once; its Start waits for the next frame.
    /// </summary>
    static GameObject Place(GameObject prefab, float x, float y)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity, GameObject.Find("Maps").transform);
    }

    /// <summary>
    /// Places the wall cells first, then the enemy. The enemy copy is returned so a test can check
    /// where it stands or whether it was destroyed.
    /// </summary>
    static GameObject Enemy(float x, float y, params (float, float)[] walls)
    {
        foreach ((float wx, float wy) in walls)
        {
            Place(Map.wallArray[0], wx, wy);
        }
        return Place(Map.enemyArray[0], x, y);
    }

    [Fact]
    public void J1_StartLabelFollowsSavedDayAndStartLoadsGame1()
    {
        // The label text depends on whether a day is saved. The start click then carries saved day
        // 2 into Game1's day label after one frame.
        Load("Start");
        Assert.Equal("新  的  开  始", Label("label"));
        PlayerPrefs.SetInt("day", 2);
        Load("Start");
        Assert.Equal("继  续  游  戏", Label("label"));
        Assert.True(Program.Click("start"));
        Engine.Frame();
        Assert.Equal("2", Label("day"));
    }

    [Fact]
    public void J2_MapComesFromSavedDayAndFood()
    {
        PlayerPrefs.SetInt("day", 4);
        PlayerPrefs.SetInt("food", 30);
        // Only one frame runs: the scene is built and woken, but nothing has started or updated
        // yet.
        SceneManager.LoadScene("Game1");
        Engine.Frame();
        Assert.Equal("4", Label("day"));
        Assert.Equal("30", Label("food"));
        ILookup<string, Transform> items = Object.FindObjectsOfType<Transform>().ToLookup(tf => tf.gameObject.name);
        // The outer ring over x -1..6 and y -1..10 has 2×8 + 2×10 = 36 cells, and the floor over x
        // 0..5 and y 0..9 has 6×10 = 60.
        Assert.Equal(36, items["OuterWall(Clone)"].Count(tf => tf.position.x == -1 || tf.position.x == 6 || tf.position.y == -1 || tf.position.y == 10));
        Assert.Equal(60, items["Floor(Clone)"].Count());
        Assert.InRange(items["Wall(Clone)"].Count(), 5, 9);
        Assert.InRange(items["Soda(Clone)"].Concat(items["Apple(Clone)"]).Count(), 1, 3);
        Assert.Equal(2, items["Enemy(Clone)"].Count());
        // Walls, food and enemies must each take a distinct cell inside x 1..4, y 1..8, one cell
        // in from the floor's edge, while the exit sits at (5,9).
        var cells = new[] { "Wall(Clone)", "Soda(Clone)", "Apple(Clone)", "Enemy(Clone)" }.SelectMany(name => items[name]).Select(Cell).ToList();
        Assert.Equal(cells.Count, cells.Distinct().Count());
        Assert.All(cells, c => Assert.True(c.Item1 >= 1 && c.Item1 <= 4 && c.Item2 >= 1 && c.Item2 <= 8));
        Assert.Equal((5f, 9f), Cell(items["Exit(Clone)"].Single()));
    }

    [Fact]
    public void J3_StepCostsOneFoodAndWallBlocksForFree()
    {
        Load("Game1");
        // The second up comes one frame into the first step and changes nothing: after 0.5 s the
        // player is one cell up, with one food spent.
        Assert.True(Program.Click("up"));
        Engine.Frame();
        Program.Click("up");
        Program.Run(0.5f);
        Player player = Object.FindObjectsOfType<Player>().Single();
        Assert.Equal((0f, 1f), Cell(player));
        Assert.Equal("49", Label("food"));
        // Moving left from x 0 meets the outer wall at (-1,1). The player and the food count stay
        // put, yet localScale.x turns to -1.
        Program.Click("left");
        Program.Run(0.25f);
        Assert.Equal((0f, 1f), Cell(player));
        Assert.Equal("49", Label("food"));
        Assert.Equal(-1, player.transform.localScale.x);
    }

    [Fact]
    public void J4_SodaAndAppleAreEatenAndEnteredForFree()
    {
        Load("Game1");
        // Soda sits on the cell the first step enters and apple on the next. Starting from 50,
        // food reads 60 after the soda and 80 after the apple, and the player ends on the soda's
        // cell.
        GameObject soda = Place(Map.foodArray.Single(f => f.tag == "汽水"), 0, 1);
        GameObject apple = Place(Map.foodArray.Single(f => f.tag == "苹果"), 0, 2);
        Program.Click("up");
        Program.Run(0.25f);
        // This comparison uses the engine's equality, which counts a destroyed object as null.
        Assert.True(soda == null);
        Assert.Equal("60", Label("food"));
        Assert.Equal((0f, 1f), Cell(Object.FindObjectsOfType<Player>().Single()));
        Program.Click("up");
        Program.Run(0.25f);
        Assert.True(apple == null);
        Assert.Equal("80", Label("food"));
    }

    [Fact]
    public void J5_ExitSavesAndLoadsTheNextDay()
    {
        Load("Game1");
        // The exit is one step up. Entering it saves day 2 and food still at 50, and after the
        // reload the player stands at (0,0) again.
        Place(Map.exit, 0, 1);
        Program.Click("up");
        Program.Run(0.25f);
        Assert.Equal(2, PlayerPrefs.GetInt("day"));
        Assert.Equal(50, PlayerPrefs.GetInt("food"));
        Assert.Equal("2", Label("day"));
        Assert.Equal((0f, 0f), Cell(Object.FindObjectsOfType<Player>().Single()));
    }

    [Fact]
    public void J6_EnemyNextToPlayerDrainsFoodAndWallsHoldAnEnemy()
    {
        Load("Game1");
        // Walls at (1,1) and (2,0), with the outer wall below, leave this enemy only the player's
        // side. The second enemy at (3,5) is walled on all four sides.
        Enemy(1, 0, (1, 1), (2, 0));
        GameObject penned = Enemy(3, 5, (2, 5), (4, 5), (3, 4), (3, 6));
        // Food drops from 50 to 40 in this frame, holds for 8 more frames and reads 30 within 4
        // after those, so the next drain lands 9 to 12 frames after the first.
        Engine.Frame();
        Assert.Equal("40", Label("food"));
        Program.Run(0.4f);
        Assert.Equal("40", Label("food"));
        Program.Run(0.2f);
        Assert.Equal("30", Label("food"));
        // After 40 more frames the penned enemy is still on its cell.
        Program.Run(2f);
        Assert.Equal((3f, 5f), Cell(penned.transform));
    }

    [Fact]
    public void J7_LastStepStopsPlayAndEnemiesRemoveThemselves()
    {
        // Food 1 means the first step spends the last food. Play stops, no enemy stays live, and
        // the end panel becomes active, which Find needs.
        PlayerPrefs.SetInt("day", 2);
        PlayerPrefs.SetInt("food", 1);
        Load("Game1");
        Program.Click("up");
        Program.Run(0.25f);
        Assert.Equal("0", Label("food"));
        Assert.False(GameManager.Instance.isGame);
        Assert.Empty(Object.FindObjectsOfType<Enemy>());
        Assert.NotNull(GameObject.Find("结束面板"));
    }

    [Fact]
    public void J7_J8_EnemyTakingTheLastFoodLeavesAndRestartBeginsAnew()
    {
        // Food 10 equals one drain in J6, so the walled enemy's first hit ends play and the enemy
        // is destroyed.
        PlayerPrefs.SetInt("food", 10);
        Load("Game1");
        GameObject enemy = Enemy(1, 0, (1, 1), (2, 0));
        Program.Run(0.25f);
        Assert.True(enemy == null);
        Assert.False(GameManager.Instance.isGame);
        Assert.NotNull(GameObject.Find("结束面板"));
        // The restart click works only because the end panel is now active. Afterwards day and
        // food are back to 1 and 50, the saved day key is gone, and the rebuilt panel starts
        // inactive, so Find returns null.
        Assert.True(Program.Click("restart"));
        Program.Run(0.25f);
        Assert.Equal("1", Label("day"));
        Assert.Equal("50", Label("food"));
        Assert.False(PlayerPrefs.HasKey("day"));
        Assert.Null(GameObject.Find("结束面板"));
    }

    [Fact]
    public void J9_RewardedVideoRevivesOnce()
    {
        PlayerPrefs.SetInt("day", 3);
        PlayerPrefs.SetInt("food", 0);
        Load("Game1");
        Program.Run(0.25f);
        // Show is not clickable before load. The load finishes at once, so the ad can be read from
        // the private field and shown straight away.
        Assert.False(Program.Click("show"));
        Assert.True(Program.Click("load"));
        var shown = (RewardVideoAd)typeof(广告Manager).GetField("rewardAd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(广告Manager.广告);
        Assert.True(Program.Click("show"));
        Program.Run(0.25f);
        // Watching to the end restores food to 50, resumes play and saves food 50 with day 3 kept.
        Assert.Equal("50", Label("food"));
        Assert.True(GameManager.Instance.isGame);
        Assert.Equal(50, PlayerPrefs.GetInt("food"));
        Assert.Equal(3, PlayerPrefs.GetInt("day"));
        // A second show and a replay of the held ad both leave food at 50, so the revive happens
        // once.
        广告Manager.广告.ShowRewardAd();
        shown.ShowRewardVideoAd();
        Assert.Equal("50", Label("food"));
    }

    [Fact]
    public void J10_OneAudioManagerOutlivesSceneLoads()
    {
        // Each Start load builds an AudioManager object. After two Game1 loads and another Start
        // load, the first instance is still alive and is the only one live.
        Load("Start");
        AudioManager first = AudioManager.Instance;
        Load("Game1");
        Load("Game1");
        Load("Start");
        Assert.True(first != null);
        Assert.Same(first, Object.FindObjectsOfType<AudioManager>().Single());
    }
}
