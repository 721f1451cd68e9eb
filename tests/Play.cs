using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh with the example's scenes: no saved preferences, a fixed random
/// seed, the static settings of a new run, and the log captured. It fails if the log shows an exception
/// or a message with no receiver.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();

    protected Play()
    {
        Console.SetOut(Log);
        Engine.Restart();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        UIManager.automaticBackground = UIManager.showParticles = true;
        UIManager.selectedBackground = 0;
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Log.ToString());
        Assert.DoesNotContain("has no receiver", Log.ToString());
    }

    protected static GameObject Find(string path) => Scenes.Find(path);

    // Any object of the scene by name, active or not.
    protected static GameObject Object(string name) => Engine.SceneObjects.First(o => o.name == name);

    protected static T Get<T>(string path) => Find(path).GetComponent<T>();

    protected static string TextOf(string path) => Get<Text>(path).text;

    protected static string SpriteOf(string name) => Object(name).GetComponent<SpriteRenderer>().sprite.name;

    protected static bool Click(string path) => Engine.Click(Find(path));

    protected static void Wait(float seconds) => Engine.Step(seconds);

    protected static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }

    protected static PlayerScript Player => Object("RandomFlyingGuy").GetComponent<PlayerScript>();

    protected static Vector3 PlayerAt => Object("RandomFlyingGuy").transform.position;

    // The game scene, started and played; with calm, the spawner is off so that only dropped things fall.
    protected static void StartGame(bool calm = true)
    {
        Engine.LoadScene(1);
        Wait(0.6f);
        Object("Spawner").SetActive(!calm);
        Assert.True(Click("PlayButton"));
    }

    // One of the spawner's prefabs, let fall from the given place.
    protected static GameObject Drop(string thing, float x, float y)
    {
        SpawnScript spawner = Object("Spawner").GetComponent<SpawnScript>();
        GameObject prefab = spawner.spawnObjects.Concat(spawner.specialObjects).First(p => p.name == thing);
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    protected static void DropOnPlayer(string thing) => Drop(thing, PlayerAt.x, PlayerAt.y + 3);

    // What the achievements and leaderboard hold now, as the Google Play buttons print it.
    protected string Reported()
    {
        int start = Log.ToString().Length;
        Social.ShowAchievementsUI();
        Social.ShowLeaderboardUI();
        return Log.ToString().Substring(start);
    }
}
