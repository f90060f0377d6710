// Stand-in for the Unity engine's services: scenes (SceneManager), Input (keys set by the start each
// frame), Debug (stderr), Application (OpenURL prints, Quit ends the start), PlayerPrefs (a JSON
// file under persistentDataPath, which UNITY_PERSISTENT_DATA_PATH can point elsewhere),
// JsonUtility (public and [SerializeField] fields), Screen, Camera, renderers and audio values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene.name, buildIndex = Engine.ActiveScene.buildIndex };
        public static void LoadScene(int index) => Engine.QueueLoad(index, false);
        public static void LoadScene(string name) => Engine.QueueLoad(Engine.SceneIndex(name), false);
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode) => Engine.QueueLoad(index, mode == LoadSceneMode.Additive);
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist, and their numbers differ from Unity's (Space is 1 here and 32 in
    /// Unity), so stored or cast key numbers do not match.
    /// </summary>
    public enum KeyCode { None, Space, Escape, LeftArrow, RightArrow, Pause }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);

        /// <summary>The start presses or releases a key before the frame in which it is read.</summary>
        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed && held.Add(k)) down.Add(k);
            if (!pressed && held.Remove(k)) up.Add(k);
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".athletics-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
        public static void Quit() { Console.WriteLine("Quit"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080, while Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonNode> values;
        static string File => Path.Combine(Application.persistentDataPath, "prefs.json");
        static Dictionary<string, JsonNode> Values => values ??= Load();

        static Dictionary<string, JsonNode> Load()
        {
            if (!System.IO.File.Exists(File)) return new Dictionary<string, JsonNode>();
            try { return JsonNode.Parse(System.IO.File.ReadAllText(File)).AsObject().ToDictionary(p => p.Key, p => p.Value?.DeepClone()); }
            catch (Exception) { return new Dictionary<string, JsonNode>(); }
        }
        /// <summary>Forgets what is in memory; the file is read again on the next call.</summary>
        public static void Reload() => values = null;

        /// <summary>
        /// Each set writes the whole file at once, while Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        static void Set(string key, JsonNode value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, JsonValue.Create(value));
        public static void SetFloat(string key, float value) => Set(key, JsonValue.Create(value));
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonNode n) && n is JsonValue v && v.TryGetValue(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out JsonNode n) && n is JsonValue v && v.TryGetValue(out float f) ? f : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void Save()
        {
            JsonObject o = new JsonObject();
            foreach (var p in Values) o[p.Key] = p.Value?.DeepClone();
            System.IO.File.WriteAllText(File, o.ToJsonString());
        }
    }

    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type t) => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized);

        public static string ToJson(object obj) => ToNode(obj).ToJsonString();
        static JsonNode ToNode(object value)
        {
            switch (value)
            {
                case float f: return JsonValue.Create(f);
                case System.Collections.IEnumerable list:
                    JsonArray a = new JsonArray();
                    foreach (object item in list) a.Add(ToNode(item));
                    return a;
            }
            JsonObject o = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType())) o[f.Name] = ToNode(f.GetValue(value));
            return o;
        }

        /// <summary>Malformed text throws ArgumentException, as the engine's does.</summary>
        public static T FromJson<T>(string json)
        {
            JsonNode node;
            try { node = JsonNode.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            if (!(node is JsonObject)) throw new ArgumentException("JSON must represent an object type.");
            return (T)FromNode(node, typeof(T));
        }
        static object FromNode(JsonNode node, Type t)
        {
            if (node == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            try
            {
                if (t == typeof(float)) return node.GetValue<float>();
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException) { throw new ArgumentException("JSON value of the wrong type for " + t.Name); }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (JsonNode item in node.AsArray()) list.Add(FromNode(item, t.GetGenericArguments()[0]));
                return list;
            }
            object obj = Activator.CreateInstance(t, true);
            JsonObject o = node as JsonObject ?? throw new ArgumentException("JSON object expected for " + t.Name);
            foreach (FieldInfo f in Fields(t))
                if (o.TryGetPropertyValue(f.Name, out JsonNode v)) f.SetValue(obj, FromNode(v, f.FieldType));
            return obj;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera") ?? Object.FindObjectOfType<Camera>();
    }

    public struct Bounds
    {
        public Vector3 center, size;
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
        /// <summary>
        /// This is always a unit box at the transform's position, while Unity's bounds follow the
        /// drawn sprite or mesh in world space.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position, size = Vector3.one };
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        /// <summary>
        /// Play, PlayOneShot and Stop do nothing here, while Unity starts or stops sound.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip c) { }
        public void Stop() { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Canvas : Behaviour { }
}
