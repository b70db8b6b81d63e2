// Plain stand-in for Unity's value types and small static services, written for this project: not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
    }

    /// <summary>Carries only the Euler angles it was made from.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>The host sets the mouse for one frame; the button flags clear at the frame's end.</summary>
    public static class Input
    {
        static bool down, up;
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Only button 0 can ever report a press or release here; Unity also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static void SetMouseButton(bool pressed, bool released)
        {
            down = pressed;
            up = released;
        }

        internal static void ClearButtons() => down = up = false;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
        /// <summary>
        /// The result stays below max here because NextDouble is below 1, whereas Unity's float
        /// Range can return max itself.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>Hands out the prefabs that the host registered by name.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => prefabs.TryGetValue(path, out Object o) ? o as T : null;

        /// <summary>Takes the object and its children out of the scene and keeps it as a prefab under its name.</summary>
        public static GameObject Register(GameObject prefab)
        {
            foreach (Transform t in Tree(prefab.transform)) GameObject.scene.Remove(t.gameObject);
            prefabs[prefab.name] = prefab;
            return prefab;
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.SelectMany(Tree));
    }

    /// <summary>Kept in a file under persistentDataPath, so values last from one start to the next.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                            values[p[0]] = p[1] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : float.Parse(p[2], CultureInfo.InvariantCulture);
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        /// <summary>
        /// Rewrites the whole file on every Set, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => string.Join("\t", p.Key, p.Value is int ? "i" : "f",
                Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Every culture other than Russian, Ukrainian and Belarusian reads as English here, where
        /// Unity reports the device's own language.
        /// </summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "ru" => SystemLanguage.Russian,
            "uk" => SystemLanguage.Ukrainian,
            "be" => SystemLanguage.Belarusian,
            _ => SystemLanguage.English,
        };

        /// <summary>
        /// Settable here; read-only in Unity.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } =
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "stickman-crash");

        /// <summary>A folder under the user's application data, made when first asked for; settable for tests.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        public static string loadedLevelName { get; internal set; }

        public static event Action quitting;

        /// <summary>
        /// Only prints the address to the console; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        /// <summary>
        /// Only raises quitting here; Unity's Quit also ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}
