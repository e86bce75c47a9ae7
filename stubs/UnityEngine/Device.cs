// Stand-in for the Unity engine's device, storage, web and scene services (UnityEngine,
// UnityEngine.SceneManagement): values the host may set, PlayerPrefs kept in a file, WWW as a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; }
        public static RuntimePlatform platform { get; set; }
        public static string persistentDataPath { get; set; }
        /// <summary>The last URL that OpenURL opened.</summary>
        public static string openedURL { get; private set; }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            platform = RuntimePlatform.LinuxPlayer;
            openedURL = null;
            persistentDataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
            Screen.width = 1080; Screen.height = 1920; Screen.dpi = 320;
        }
        static Application() => Reset();

        /// <summary>
        /// Records and prints the URL instead of opening it, unlike Unity, which passes the URL to
        /// the system's default app.
        /// </summary>
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("OpenURL " + url);
        }
        public static void LoadLevel(int index) => EngineHost.RequestScene(index);
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        /// <summary>The project's layer names (Tags and Layers settings); the host may add its own.</summary>
        public static Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["UI"] = 5 };
        public static int NameToLayer(string name) => layers.TryGetValue(name, out int l) ? l : -1;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Reload() => values = null;
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }
        /// <summary>
        /// Writes the whole file on every set, unlike Unity, which keeps changes in memory until
        /// PlayerPrefs.Save is called or the player quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public byte[] bytes { get; private set; }
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;

        public WWW(string url)
        {
            bool online = Application.internetReachability != NetworkReachability.NotReachable;
            task = Task.Run(async () =>
            {
                try
                {
                    if (!online) throw new HttpRequestException("Cannot resolve destination host");
                    HttpResponseMessage response = await client.GetAsync(url);
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    text = System.Text.Encoding.UTF8.GetString(bytes);
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
            });
        }

        /// <summary>Lets the host's fast frames wait for the download, which runs in real time.</summary>
        internal void Wait() => task.Wait(TimeSpan.FromSeconds(15));
        public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);
        /// <summary>
        /// Only drops the bytes and lets the download go on, unlike Unity, where Dispose also
        /// aborts a request that is still in progress.
        /// </summary>
        public void Dispose() => bytes = null;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Stays at 0.9 until the load has ended, unlike Unity, whose progress rises from 0 while
        /// the scene loads.
        /// </summary>
        public float progress => isDone ? 1 : 0.9f;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = EngineHost.ActiveScene };
        public static void LoadScene(int buildIndex) => EngineHost.RequestScene(buildIndex);
        public static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            var op = new AsyncOperation { scene = buildIndex };
            EngineHost.asyncLoads.Add(op);
            return op;
        }
    }
}
