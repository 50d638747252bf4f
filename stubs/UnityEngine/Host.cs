// Stand-in for the Unity engine's services that face the host and the device: Debug,
// Application (paths from settings; OpenURL and Quit recorded, not performed),
// PlayerPrefs (a file under persistentDataPath), Screen, Input, Camera, SystemInfo,
// Resources (what the host registered) and SceneManager (records the scene asked for
// and unloads the current one; the host builds the next scene itself).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool quiet = Environment.GetEnvironmentVariable("UNITY_QUIET_LOG") == "1";
        /// <summary>
        /// Unlike Unity, messages go to standard output and are dropped entirely when
        /// UNITY_QUIET_LOG is 1.
        /// </summary>
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, WindowsPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // Settings: UNITY_PERSISTENT_DATA_PATH, UNITY_STREAMING_ASSETS_PATH.
        public static string persistentDataPath => Setting("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "lectura-standin"));
        public static string streamingAssetsPath => Setting("UNITY_STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// Always LinuxPlayer, whatever machine runs it, whereas Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        static string Setting(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            string path = string.IsNullOrEmpty(v) ? fallback : v;
            Directory.CreateDirectory(path);
            return path;
        }
        public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("[OpenURL] " + url); }
        public static void Quit() { quitRequested = true; Debug.Log("[Quit]"); }
        internal static void Reset() { openedURLs.Clear(); quitRequested = false; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Load() => File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        static void Save(Dictionary<string, string> d) => File.WriteAllText(FilePath, JsonSerializer.Serialize(d));
        public static string GetString(string key, string defaultValue = "") => Load().TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// Reads and rewrites the whole file on every call, whereas Unity keeps changes in memory
        /// until Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { var d = Load(); d[key] = value; Save(d); }
        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static void DeleteAll() => Save(new Dictionary<string, string>());
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values that the host may assign, whereas Unity's Screen.width and height are
        /// read-only and report the real display.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host sets the device's input before a frame; the button edges last one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static List<Touch> touches = new List<Touch>();
        static readonly bool[] buttons = new bool[3], previous = new bool[3];

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static void SetMouseButton(int button, bool down) => buttons[button] = down;
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => buttons[button] && !previous[button];
        public static bool GetMouseButtonUp(int button) => !buttons[button] && previous[button];
        internal static void EndFrame() => Array.Copy(buttons, previous, 3);
        internal static void Reset() { mousePosition = Vector3.zero; touches.Clear(); Array.Clear(buttons); Array.Clear(previous); }
    }

    // No renderer: screen and world coincide.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first enabled Camera on an active object and ignores tags, whereas Unity's
        /// Camera.main needs the MainCamera tag.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Without UNITY_DEVICE_ID this is a fresh GUID each run, whereas Unity keeps one
        /// identifier per device.
        /// </summary>
        public static string deviceUniqueIdentifier = Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? Guid.NewGuid().ToString("N");
        public static string deviceName => Environment.MachineName;
    }

    // What Unity keeps in Resources folders: the host registers the prefabs by path.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => registry[path] = asset;
        public static Object Load(string path) => registry.TryGetValue(path, out Object o) ? o : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static readonly List<string> loadedScenes = new List<string>();
        public static string lastLoaded => loadedScenes.LastOrDefault();
        // Raised once the current scene is unloaded, for the host to build the new one.
        public static event Action<string> sceneRequested;
        static string pending;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored: even Additive unloads every root at the next Unload, whereas Unity
        /// keeps the current scene for an additive load.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            loadedScenes.Add(sceneName);
            pending = sceneName;
            Debug.Log("[LoadScene] " + sceneName);
        }

        internal static void Unload()
        {
            if (pending == null) return;
            string scene = pending;
            pending = null;
            foreach (Transform t in Engine.roots.ToList()) t.gameObject.DestroyNow();
            sceneRequested?.Invoke(scene);
        }

        internal static void Reset() { loadedScenes.Clear(); pending = null; sceneRequested = null; }
    }
}
