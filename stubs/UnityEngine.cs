// Stand-in for the Unity engine, which is the host and is not here: only the members that the
// scripts call, and a plain frame loop (Engine.Frame) that the example drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame: the scene load in progress, Start once, Update, coroutines.</summary>
        public static void Frame()
        {
            SceneManager.Step();
            foreach (GameObject o in SceneManager.objects.ToArray())
                foreach (MonoBehaviour b in o.components.ToArray())
                    if (SceneManager.objects.Contains(o)) b.Tick();
            Time.time += Time.deltaTime;
            Input.pressed.Clear();
        }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        internal List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            SceneManager.objects.Add(this);
        }

        public GameObject gameObject => this;
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            c.Call("Awake");
            return c;
        }
    }

    public class MonoBehaviour
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public GameObject gameObject;
        bool started;
        readonly List<IEnumerator> routines = new List<IEnumerator>();

        public Transform transform => gameObject.transform;

        internal void Call(string method) =>
            GetType().GetMethod(method, Any)?.Invoke(this, null);

        internal void Tick()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
            Call("Update");
            foreach (IEnumerator r in routines.ToArray())
                if (!Step(r)) routines.Remove(r);
        }

        static bool Step(IEnumerator r) => r.Current is WaitForSeconds w && Time.time < w.until || r.MoveNext();

        /// <summary>Runs to the first yield at once, as Unity does.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }

        public void StartCoroutine(string methodName, object value) =>
            StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, new[] { value }));

        /// <summary>
        /// In this stub, components of inactive objects are found as well, whereas Unity's
        /// FindObjectOfType skips inactive objects by default.
        /// </summary>
        public static T FindObjectOfType<T>() => SceneManager.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class WaitForSeconds
    {
        internal float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal string scene;
    }

    public class AudioClip
    {
        public string name;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public class Transform
    {
        public Vector3 eulerAngles;
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Time
    {
        /// <summary>
        /// This stub uses a fixed step, whereas in Unity deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The host adds a key here for the frame it is pressed.</summary>
        public static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Application
    {
        public static string identifier = "com.example.shooter";
        public static string openedURL;
        public static bool quit;
        /// <summary>
        /// This stub only sets a flag for the host to read, whereas Unity's Application.Quit closes
        /// the player.
        /// </summary>
        public static void Quit() => quit = true;
        public static void OpenURL(string url) => openedURL = url;
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, key=value a line.</summary>
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, string> values = Load();

        static Dictionary<string, string> Load()
        {
            var d = new Dictionary<string, string>();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                int i = line.IndexOf('=');
                if (i > 0) d[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            return d;
        }

        static void Set(string key, string value)
        {
            if (key != null) values[key] = value;
            // This stub rewrites a text file in the working folder on every set, whereas Unity
            // keeps prefs in memory until PlayerPrefs.Save or the application quits.
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

        public static void DeleteAll()
        {
            values.Clear();
            Set(null, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image
    {
        public float fillAmount;
    }

    public class Text
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;
        /// <summary>The scene load in progress, if any.</summary>
        public static AsyncOperation loading;
        internal static List<GameObject> objects = new List<GameObject>();

        /// <summary>Drops the objects of the scene before; the host then builds the new one.</summary>
        public static void LoadScene(string sceneName)
        {
            // In this stub the scene switches at once, whereas Unity's LoadScene completes on the
            // next frame.
            objects.Clear();
            loadedScene = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) => loading = new AsyncOperation { scene = sceneName };

        /// <summary>Progress rises by 0.3 a frame to 0.9; the frame after, the scene is loaded.</summary>
        internal static void Step()
        {
            if (loading == null) return;
            if (loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
                return;
            }
            LoadScene(loading.scene);
            loading.isDone = true;
            loading = null;
        }
    }
}
