// Stand-in for the game engine's services (UnityEngine): saved preferences kept in memory for the
// process, the log, the platform (an Android phone), opening addresses, the resource registry the
// host fills, and the leaderboard service, which is not here: it answers that no one signed in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static int GetInt(string key) { object value; return values.TryGetValue(key, out value) && value is int ? (int)value : 0; }
        public static float GetFloat(string key) { object value; return values.TryGetValue(key, out value) && value is float ? (float)value : 0f; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        // The host plays the phone the game is built for; a test may name another platform.
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public enum RuntimePlatform
    {
        Android, IPhonePlayer, WindowsPlayer, OSXPlayer, LinuxPlayer, WindowsWebPlayer, OSXWebPlayer,
        MetroPlayerX86, MetroPlayerX64, MetroPlayerARM, WindowsEditor, OSXEditor
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        public static Object Load(string path) { Object found; return registry.TryGetValue(path, out found) ? found : null; }

        // The host's side: what the game's resource folder would hold.
        public static void Register(string path, Object asset) { registry[path] = asset; }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ShowLeaderboardUI() { Console.WriteLine("Leaderboard opens (no game service here)"); }
    }

    public class LocalUser
    {
        // No game service here: sign-in always fails.
        public void Authenticate(Action<bool> callback) { callback(false); }
    }
}
