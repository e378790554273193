// Stand-in for the game engine's application, log, input and scene-loading services. The keys are
// pressed by the host (Host.Press); the data folder is set by GAME_DATA_DIR.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer }

    public static class Application
    {
        /// <summary>GAME_DATA_DIR, else a Data folder beside the program; made when missing.</summary>
        public static string dataPath =>
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Data")).FullName;

        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            Host.QuitRequested = true;
            Host.Report("quit");
        }

        public static void OpenURL(string url) => Host.Report("url " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Report("log " + message);
    }

    public enum KeyCode { Keypad1, Keypad3, Keypad4, Keypad6, Keypad7, Keypad9, KeypadMinus, KeypadPlus, Minus, Plus }

    /// <summary>Keys by the names the scripts use; a KeyCode reads the key of its name ("[1]",
    /// "[-]", "[+]", "-", "+").</summary>
    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        internal static readonly Dictionary<string, float> sticks = new Dictionary<string, float>();
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }

        internal static void Press(string key)
        {
            held.Add(key);
            down.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = false;
        }

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(Name(key));
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        static string Name(KeyCode key) => key switch
        {
            KeyCode.KeypadMinus => "[-]",
            KeyCode.KeypadPlus => "[+]",
            KeyCode.Minus => "-",
            KeyCode.Plus => "+",
            _ => "[" + key.ToString().Substring(6) + "]",
        };

        /// <summary>-1, 0 or 1 from the arrows and a/d or w/s; else the stick the host set.</summary>
        public static float GetAxis(string axis)
        {
            bool horizontal = axis == "Horizontal";
            int keys = (GetKey(horizontal ? "right" : "up") || GetKey(horizontal ? "d" : "w") ? 1 : 0)
                - (GetKey(horizontal ? "left" : "down") || GetKey(horizontal ? "a" : "s") ? 1 : 0);
            return keys != 0 ? keys : sticks.TryGetValue(axis, out float stick) ? stick : 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string path) => Host.RequestLoad(path);
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName };
    }
}

namespace UnityEngine.Profiling
{
    /// <summary>Present so that the namespace exists; no script calls it.</summary>
    public static class Profiler { }
}
