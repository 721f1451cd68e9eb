// Plain stand-in for the Unity engine: time, input, screen, log, saved preferences and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }

        /// <summary>
        /// Unity smooths this over recent frames; here it is deltaTime unchanged.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;

        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.KeysDown.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable values here; Unity's are read-only and report the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag here; Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitCalled = true;

        public static void LoadLevel(int index) => Engine.RequestLoad(index);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine
    {
    }

    // Keys and values live in a plain text file, one "key<TAB>value" a line, written on every change.
    // The file is PLAYER_PREFS_FILE, or PlayerPrefs.txt in the working folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string Path => Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? "PlayerPrefs.txt";

        static Dictionary<string, int> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(Path, values.Select(p => p.Key + "\t" + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    }
}
