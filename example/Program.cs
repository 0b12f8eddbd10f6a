// The start: does the Unity editor's part, building the title and game scenes as their scenes and prefabs
// would, and the player's, running frames on keys typed on standard input and printing the screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Prints the first screen before any input, then one after each line, until end of input or
    /// Application.quit.
    /// </summary>
    public static void Main()
    {
        Boot();
        Console.WriteLine(Screen());
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
        {
            Step(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Boot()
    {
        // Reset lets Boot run again in one process; an index into scenes is the build index that
        // LoadScene takes, so 0 is the title, built here directly, and 1 the game.
        Engine.Reset();
        SceneManager.scenes = new Action[] { Title, Game };
        Title();
    }

    /// <summary>`FRAMES KEY...` holds the keys for that many frames; `click NAME` clicks a shown button.</summary>
    public static void Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "click")
        {
            // Find sees only active objects, so a hidden button can't be clicked; an unknown name
            // or a null onClick, as on the menu button, does nothing.
            GameObject.Find(words[1])?.GetComponent<Button>()?.onClick?.Invoke();
            return;
        }
        // Hold makes each listed key newly pressed on the first frame even if it was held in the
        // previous step, and it stays held until the next Step: "30 D" gives GetKeyDown for D on
        // frame 1 and GetKey on all 30.
        Input.Hold(words.Skip(1).Select(Enum.Parse<KeyCode>));
        for (int i = int.Parse(words[0]); i > 0 && !Application.quit; i--) Engine.Frame();
    }

    /// <summary>
    /// Only active objects in Engine.objects are listed, so prefabs and hidden labels don't appear.
    /// </summary>
    public static string Screen() => $"time {Time.time:0.00}" + string.Concat(Engine.objects.Where(o => o.activeSelf).Select(o =>
        $"\n  {o.name} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})" + (o.GetComponent<Text>() is Text t ? $" \"{t.text}\"" : "")));

    static void Title()
    {
        var bird = Set(Thing("bird0", 11, 2).AddComponent<eglmain>(), "dev", Label("dev", -4, ""));
        Set(Thing("bird1", -11, -1).AddComponent<eglmain>(), "id", 1);
        Thing("decoration", 3, 7.5f).AddComponent<FallingObject>();
        var music = Thing("music", 0, 0);
        music.AddComponent<AudioSource>().clip = new AudioClip("music");
        music.AddComponent<PersistentObject>();
        Press("close", 8, 4, bird.cross, true);
    }

    /// <summary>
    /// The player's box at y -2.2 and the base's at -4 don't touch: 1.8 * 2 = 3.6 is not below the
    /// heights' sum 1 + 1.
    /// </summary>
    static void Game()
    {
        var player = Box(Thing("Player", 0, -2.2f), 1, 1);
        player.AddComponent<AudioSource>();
        Set(player.AddComponent<Player>(), "jump", new AudioClip("jump"));
        Box(Thing("base", 0, -4), 30, 1);
        var manager = Thing("Spawn_manager", 0, 8);
        manager.AddComponent<AudioSource>();
        var spawn = manager.AddComponent<Spawn_manager>();
        // The three labels and both buttons passed false start hidden.
        Set(spawn, "b1", Press("quit", -2, -1, spawn.checker, false), "b2", Press("menu", 2, -1, null, false),
            "coin", new AudioClip("coin"), "mushi", new AudioClip("mushroom"), "explode", new AudioClip("explosion"),
            "scoring", Label("score", 4.5f, "0"), "over", Label("over", 1, "GAME OVER", false),
            "hh", Label("highscore", 0, "", false), "rr", Label("restart", -0.5f, "Press R to restart", false),
            "hearts", new[] { Thing("heart1", -8, 4.5f), Thing("heart2", -7, 4.5f), Thing("heart3", -6, 4.5f) },
            "apple", Falling("apple"), "bomb", Falling("bomb"), "mushroom", Falling("mushroom"),
            "eagle", new[] { Eagle(0), Eagle(1) }, "waiting", 3f);
    }

    /// <summary>
    /// The prefab stays out of frames; its tag equals its name, and only the bomb gets an Animator.
    /// </summary>
    static GameObject Falling(string tag)
    {
        var prefab = Box(Thing(tag, 0, 0, true), 0.6f, 0.6f);
        prefab.tag = tag;
        prefab.AddComponent<applebomb>();
        if (tag == "bomb") prefab.AddComponent<Animator>();
        return prefab;
    }

    static GameObject Eagle(int id)
    {
        var prefab = Box(Thing("eagle" + id, 0, 0, true), 1, 0.6f);
        prefab.AddComponent<AudioSource>();
        Set(prefab.AddComponent<eagle>(), "scream", new AudioClip("scream"), "myid", id);
        return prefab;
    }

    static GameObject Thing(string name, float x, float y, bool prefab = false)
    {
        var o = new GameObject(name, prefab);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Box(GameObject o, float width, float height)
    {
        o.AddComponent<Collider2D>().size = new Vector3(width, height, 0);
        return o;
    }

    static Text Label(string name, float y, string text, bool shown = true)
    {
        var label = Thing(name, 0, y).AddComponent<Text>();
        label.text = text;
        label.gameObject.SetActive(shown);
        return label;
    }

    static Button Press(string name, float x, float y, Action click, bool shown)
    {
        var button = Thing(name, x, y).AddComponent<Button>();
        button.onClick = click;
        button.gameObject.SetActive(shown);
        return button;
    }

    /// <summary>Sets [SerializeField] fields by name, as the editor does.</summary>
    static T Set<T>(T script, params object[] fields)
    {
        // Names are looked up as non-public instance fields of T, so an unknown name makes
        // GetField return null and the call throw; an odd argument count throws on the missing
        // value.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        return script;
    }
}
