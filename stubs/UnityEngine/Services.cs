// Stand-ins for Unity's services: Debug and Application (logging to the host), PlayerPrefs kept in
// a JSON file under Application.persistentDataPath, Resources read from the Resources folder beside
// the program, TextAsset, JsonUtility (System.Text.Json with fields), SceneManager (handed to the
// host through StandIn.Engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(LogType.Log, message); }
        /// <summary>
        /// The context object is ignored. Unity uses it only to link the logged message to that
        /// object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Engine.Log(LogType.Warning, message); }
        public static void LogError(object message) { Engine.Log(LogType.Error, message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Engine.Log(LogType.Exception, exception); }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        /// <summary>The host decides; a phone by default.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate = -1;
        public static string version = "1.0";
        public static bool isPlaying { get { return true; } }

        static string _dataPath;

        public static string persistentDataPath
        {
            get
            {
                if (_dataPath == null) _dataPath = Path.Combine(Path.GetTempPath(), "standin-game-data");
                Directory.CreateDirectory(_dataPath);
                return _dataPath;
            }
            // Unity's persistentDataPath is read-only. Setting it here first writes any unsaved
            // prefs to the old folder, then drops the cached prefs, so the next PlayerPrefs read
            // comes from the new folder.
            set { _dataPath = value; PlayerPrefs.Unload(); }
        }

        public static string temporaryCachePath
        {
            get
            {
                string p = Path.Combine(persistentDataPath, "cache");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>No browser here: the URL is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> _values;
        static bool _dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return _values;
            }
        }

        internal static void Unload() { Save(); _values = null; }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            _dirty = true;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key) { _dirty |= Values.Remove(key); }

        public static void DeleteAll() { Values.Clear(); _dirty = true; Save(); }

        public static void Save()
        {
            if (!_dirty || _values == null) return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(_values));
            _dirty = false;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; internal set; } = "";
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        internal static void Register(string path, Object asset) { _loaded[path] = asset; }

        internal static void Clear() { _loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            if (_loaded.TryGetValue(path, out Object reg))
            {
                if (reg is GameObject rg && typeof(Component).IsAssignableFrom(type)) return rg.GetComponent(type);
                if (type.IsInstanceOfType(reg)) return reg;
            }
            if (_loaded.TryGetValue(key, out Object cached)) return cached;
            Object result = null;
            foreach (string ext in new[] { ".json", ".txt", ".bytes", ".xml", ".csv" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file) && (type == typeof(Object) || type == typeof(TextAsset)))
                {
                    result = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                    break;
                }
            }
            if (result == null) result = Engine.Placeholder(type, Path.GetFileName(path));
            if (result != null) _loaded[key] = result;
            return result;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Fields are included and public settable properties are filled too, but private
        /// [SerializeField] fields are not. Unity's JsonUtility fills serializable fields,
        /// including private [SerializeField] ones, and never properties.
        /// </summary>
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex, null); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(sceneBuildIndex, op);
            return op;
        }
    }
}
