// Stand-in for the Unity engine API (UnityEngine): time, application, saved preferences, resources,
// logging, sprites, sound and the animator. Nothing is drawn and no sound is played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.Time; } }
        public static float deltaTime { get { return Engine.Step; } }
        public static int frameCount { get { return Engine.FrameCount; } }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>The folder of the saved data; the host sets it.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "dungeon-data");
        /// <summary>
        /// Only logs the address; Unity opens it in the platform's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at false, where Unity gives true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        /// <summary>Where the log goes (standard output unless the host says otherwise).</summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) { Output(message?.ToString() ?? "Null"); }
        public static void LogWarning(object message) { Output("Warning: " + message); }
        public static void LogError(object message) { Output("Error: " + message); }
        public static void Break() { Output("Debug.Break"); }
    }

    /// <summary>Saved values, kept in one file under Application.persistentDataPath and written on
    /// every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        private static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        }
        private static void Set(string key, char type, string value)
        {
            Values[key] = type + ":" + value;
            Save();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        /// <summary>The prefab of that name from the host's table, or null: an asset outside every
        /// scene, which Instantiate builds anew.</summary>
        public static Object Load(string path)
        {
            if (!Engine.Prefabs.TryGetValue(path, out Func<GameObject> builder)) return null;
            var asset = new GameObject(path) { Builder = builder };
            Engine.Objects.Remove(asset);
            return asset;
        }
        public static T Load<T>(string path) where T : Object
        {
            // Any sprite path gives a new sprite named by its last part, even one with no asset,
            // where Unity returns null for a missing asset.
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path.Split('/').Last() };
            return Load(path) as T;
        }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Created on first use, so main is never null here, where Unity returns null when no
        /// enabled camera is tagged MainCamera.
        /// </summary>
        private static Camera mainCamera;
        /// <summary>The one camera: its world and screen coordinates are the same.</summary>
        public static Camera main { get { return mainCamera ?? (mainCamera = new Camera()); } }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class GUI
    {
        /// <summary>No one clicks the debug buttons here.</summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, where Unity clears it once a clip that does
        /// not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip sound) { }
    }

    /// <summary>Records the state played; the clip calls that the host's table gives follow after
    /// their time, unless another state is played first.</summary>
    public sealed class Animator : Behaviour
    {
        internal int PlayCount;
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        public string CurrentState { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            CurrentState = stateName;
            PlayCount++;
            Engine.Played(this, stateName);
        }
        public void SetInteger(string name, int value)
        {
            integers[name] = value;
            string key = name + "=" + value;
            if (Engine.Clips.ContainsKey(key)) { CurrentState = key; PlayCount++; Engine.Played(this, key); }
        }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int v) ? v : 0; }
        public void SetFloat(string name, float value) { }
        public void Rebind() { CurrentState = null; PlayCount++; Engine.Played(this, null); }
    }
}
