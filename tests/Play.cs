using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program as example/ does, with a PlayerPrefs file of its own.</summary>
public abstract class Play : System.IDisposable
{
    protected readonly StringWriter said = new();

    protected Play()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        System.Console.SetOut(said);
        System.Console.SetError(said);
        Program.Boot();
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    protected static void Run(string line) => Program.Step(line);
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static Player Player => Find("Player")?.GetComponent<Player>();
    protected static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static void Place(GameObject o, float x, float y) => o.transform.position = new Vector3(x, y, 0);

    protected static void Game()
    {
        Run("1 Return");
        Run("1");
    }

    /// <summary>Instantiates one of the game scene's prefabs and runs its Start.</summary>
    protected static GameObject Spawn(string field, int index = 0)
    {
        var prefab = typeof(Spawn_manager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(Find("Spawn_manager").GetComponent<Spawn_manager>());
        var o = Object.Instantiate(prefab as GameObject ?? ((GameObject[])prefab)[index], new Vector3(0, 0, 0), Quaternion.identity);
        Run("1");
        return o;
    }

    /// <summary>Ends the game by three apples that reach the base.</summary>
    protected static void Miss(int apples = 3)
    {
        for (int i = 0; i < apples; i++) Place(Spawn("apple"), 5, -3.3f);
        Run("1");
    }

    protected int Count(string text) => said.ToString().Split('\n').Count(l => l.Trim() == text);
}
