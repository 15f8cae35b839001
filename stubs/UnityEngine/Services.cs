// Stand-in for Unity's services the game calls: Time, Debug, Application, PlayerPrefs (a JSON file), JsonUtility,
// Resources (registered prefab builders and data files), SceneManager (registered scene builders), WWW (answered by
// the stand-in servers in stubs/Servers; any other host fails as with no network) and audio (no sound device).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity calls the game makes, with no engine behind them. Logs and opened links
    /// become text on Player.output. Saved settings live in a JSON file. Loaded resources are
    /// cached by path. Web hosts and scenes answer only if they were registered beforehand.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float unscaledDeltaTime = 1f / 60f;
        public static float time;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Player.output.WriteLine("[log] " + message); }
        public static void LogWarning(object message) { Player.output.WriteLine("[warning] " + message); }
    }

    public enum SystemLanguage { English, Vietnamese }

    public static class Application
    {
        public static string version = "1.0";
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void OpenURL(string url) { Player.output.WriteLine("[url] " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        public static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("DH_DATA_DIR");
                return Path.Combine(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir, "playerprefs.json");
            }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, JsonElement>();
                    if (File.Exists(FilePath))
                        values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
                }
                return values;
            }
        }

        // Forgets what was read, so the next call reads the file again (a new start of the game).
        public static void Reload() { values = null; }

        /// <summary>
        /// Every setter rewrites the whole file at once, whereas Unity keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }


        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement e;
            return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        static Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, Func<Object>> assetBuilders = new Dictionary<string, Func<Object>>();
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static void Register(string path, Func<GameObject> builder) { builders[path] = builder; }
        public static void RegisterAsset(string path, Func<Object> builder) { assetBuilders[path] = builder; }

        /// <summary>
        /// A path with nothing behind it also logs a warning here, while Unity only returns null.
        /// </summary>
        public static Object Load(string path)
        {
            Object obj;
            if (loaded.TryGetValue(path, out obj)) return obj;
            Func<GameObject> builder;
            Func<Object> assetBuilder;
            if (builders.TryGetValue(path, out builder))
            {
                // a prefab: built once, kept inert; only its clones live
                Player.BeginBuild();
                GameObject prefab;
                try { prefab = builder(); }
                finally
                {
                    foreach (GameObject go in Player.EndBuild()) go.template = true;
                }
                obj = prefab;
            }
            else if (assetBuilders.TryGetValue(path, out assetBuilder)) obj = assetBuilder();
            else if (path.StartsWith("Data/"))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
                if (File.Exists(file)) obj = new TextAsset(File.ReadAllText(file));
            }
            if (obj != null)
            {
                if (obj.name == "") obj.name = path.Substring(path.LastIndexOf('/') + 1);
                loaded[path] = obj;
            }
            else Debug.LogWarning("Resources.Load: nothing at " + path);
            return obj;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class WWWForm
    {
        public Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
    }

    public class WWW : YieldInstruction
    {
        public static Dictionary<string, Func<string, WWWForm, string>> hosts = new Dictionary<string, Func<string, WWWForm, string>>();
        static List<WWW> requests = new List<WWW>();

        public string url;
        public string text = "";
        public string error;
        public bool isDone;
        string answer;
        bool failed;

        public WWW(string url) : this(url, null) { }

        /// <summary>
        /// The server answers at construction rather than over a network. A host that is not
        /// registered leaves answer null and the request fails.
        /// </summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Func<string, WWWForm, string> server;
            string host = url.Contains("://") ? new Uri(url).Host : url.Split('/')[0];
            if (hosts.TryGetValue(host, out server)) answer = server(url, form);
            failed = answer == null;
            requests.Add(this);
        }

        // answers arrive on the next frame
        internal static void Tick()
        {
            foreach (WWW w in requests.ToArray())
            {
                requests.Remove(w);
                if (w.failed) w.error = "Cannot resolve destination host";
                else w.text = w.answer;
                w.isDone = true;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute, loop;
        /// <summary>
        /// Never set back to false here, while Unity clears it when a clip that does not loop ends.
        /// </summary>
        public bool isPlaying;
        public static readonly List<string> played = new List<string>();

        public void Play() { isPlaying = true; if (!mute && clip != null) played.Add(clip.name); }
        public void PlayOneShot(AudioClip c) { if (!mute && c != null) played.Add(c.name); }
    }

    public struct LayerMask
    {
        public int value;
        static List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemy", "Bullet", "Castle", "Shield" };
        public static int NameToLayer(string name) { return names.IndexOf(name); }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active = "";

        public static void Register(string name, Action builder) { builders[name] = builder; }

        internal static Action Builder(string name)
        {
            Action b;
            if (!builders.TryGetValue(name, out b)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            return b;
        }

        // at the end of the frame, as Unity does
        public static void LoadScene(string name)
        {
            Builder(name);
            Player.pendingScene = name;
        }

        public static Scene GetActiveScene() { Scene s; s.name = active; return s; }
    }
}
