// Stand-in for the Unity engine's Time, Debug, Application (level loading through the scene table
// that the start registers), Screen and PlayerPrefs (kept in a file).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Time
    {
        private static float now, real;
        /// <summary>Frames per simulated second; each frame advances the clock by its inverse.</summary>
        public static int captureFramerate = 30;
        public static float timeScale = 1f;
        /// <summary>
        /// Always the fixed step timeScale / captureFramerate, unlike Unity, where it is the
        /// measured frame time unless captureFramerate is set.
        /// </summary>
        public static float deltaTime { get { return timeScale / captureFramerate; } }
        public static float unscaledDeltaTime { get { return 1f / captureFramerate; } }
        public static float time { get { return now; } }
        public static float timeSinceLevelLoad { get { return now - levelStart; } }
        /// <summary>
        /// Advances by a fixed 1 / captureFramerate each frame instead of following the wall clock
        /// as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return real; } }
        public static int frameCount { get { return EngineLoop.frameCount; } }
        internal static float levelStart;
        internal static void Advance() { now += deltaTime; real += unscaledDeltaTime; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static partial class Debug
    {
        /// <summary>Where the log goes; the console unless the start or a test points it elsewhere.</summary>
        public static TextWriter output = Console.Out;
        /// <summary>
        /// Always true here, whereas in Unity it depends on how the player was built.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("WARNING ", message); }
        public static void LogWarning(object message, Object context) { Write("WARNING ", message); }
        public static void LogError(object message) { Write("ERROR ", message); }
        public static void LogError(object message, Object context) { Write("ERROR ", message); }
        public static void LogException(Exception e) { Write("EXCEPTION ", e); }
        /// <summary>
        /// Draws nothing, whereas Unity shows these lines in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        private static void Write(string kind, object message)
        {
            lock (output) output.WriteLine(kind + (message == null ? "Null" : message.ToString()));
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, WindowsPlayer, LinuxPlayer }

    public sealed partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Only ever 0 or 1, while Unity reports progress in between; allowSceneActivation and
        /// priority have no effect here.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
        public int priority;
    }

    public static partial class Application
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static int loading;

        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get; private set; }
        public static bool isLoadingLevel { get { return loading > 0; } }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static int targetFrameRate = 30;
        public static bool runInBackground;
        public static readonly List<string> openedUrls = new List<string>();

        /// <summary>The scene table: a level's name and how to build its root objects.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // As in the engine, a level asked for is loaded at the start of the next frame.
        public static void LoadLevel(string name) { LoadAsync(name, false); }
        public static void LoadLevelAdditive(string name) { LoadAsync(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadAsync(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return LoadAsync(name, true); }

        private static AsyncOperation LoadAsync(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            loading++;
            EngineLoop.NextFrame(() => { loading--; Load(name, additive); op.isDone = true; });
            return op;
        }
        private static void Load(string name, bool additive)
        {
            Debug.Log("[engine] load level " + name + (additive ? " (additive)" : ""));
            if (!additive)
            {
                EngineLoop.ClearScene();
                loadedLevelName = name;
                Time.levelStart = Time.time;
            }
            Action build;
            // A level that no file here can hold is a blank root object named after it.
            if (scenes.TryGetValue(name, out build)) build();
            else new GameObject(name);
            if (!additive)
                foreach (GameObject r in EngineLoop.Roots()) r.BroadcastMessage("OnLevelWasLoaded", 0, SendMessageOptions.DontRequireReceiver);
        }
        public static void OpenURL(string url) { Debug.Log("[engine] open url " + url); openedUrls.Add(url); }
        /// <summary>
        /// Only logs and the program keeps running, unlike Unity, where the player quits.
        /// </summary>
        public static void Quit() { Debug.Log("[engine] quit"); }
    }

    public static partial class Screen
    {
        public static int width = 960;
        public static int height = 640;
        public static float dpi = 160;
        public static bool fullScreen = true;
        public static int sleepTimeout;
    }

    public static partial class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        /// <summary>The file the preferences are kept in.</summary>
        public static string path = Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        private static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int t = line.IndexOf('\t');
                    if (t > 0) values[Unescape(line.Substring(0, t))] = Unescape(line.Substring(t + 1));
                }
            return values;
        }
        /// <summary>Forgets what was read, so the next access reads the file again.</summary>
        public static void Reload() { values = null; }
        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        private static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        /// <summary>
        /// Each change rewrites the file at once, while Unity writes to disk on Save or at quit.
        /// </summary>
        public static void SetString(string key, string value) { Values()[key] = value ?? ""; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { string v; return Values().TryGetValue(key, out v) ? v : def; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        /// <summary>
        /// All values are kept as text, so GetInt reads any stored string that parses as a number,
        /// unlike Unity, which keeps the type of each key.
        /// </summary>
        public static int GetInt(string key, int def) { int v; return int.TryParse(GetString(key, null), out v) ? v : def; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float def)
        {
            float v;
            return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : def;
        }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void DeleteKey(string key) { Values().Remove(key); Save(); }
        public static void DeleteAll() { Values().Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values()) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(path, lines);
        }
    }
}
