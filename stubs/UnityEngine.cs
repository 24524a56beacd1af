// Stand-in for the Unity engine, which is not rebuilt here: only the members that the scripts and
// the console host call, with the engine's rules they rely on. Nothing is drawn; PlayerPrefs live
// in memory; GameObject.Find also finds hidden objects. Engine is the host's part: the build list
// and the frame call, which Unity has no public member for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static string[] Scenes;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        // One frame: a pending scene load, then scaled time, Start and Update, then due coroutines.
        public static void Frame(float seconds, KeyCode key = KeyCode.None)
        {
            if (SceneManager.loading != null)
            {
                objects.Clear();
                routines.Clear();
                SceneManager.Open();
            }
            Time.time += seconds * Time.timeScale;
            Input.down = key;
            var due = routines.ToArray();
            foreach (var m in objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()))
            {
                if (m.gameObject.activeInHierarchy)
                {
                    if (!m.started)
                    {
                        m.started = true;
                        m.Call("Start", null);
                    }
                    m.Call("Update", null);
                }
            }
            foreach (var r in due)
            {
                if (r.at <= Time.time && r.owner.gameObject.activeInHierarchy && routines.Remove(r))
                {
                    Step(r.owner, r.routine);
                }
            }
            Input.down = KeyCode.None;
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }
    }

    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string can be set as a tag in this stub, while Unity throws for a tag the project
        /// does not define.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub. Unity also calls OnEnable or OnDisable and stops
            // the object's coroutines when it is deactivated; here they wait and go on once it is
            // shown again.
            activeSelf = value;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as MonoBehaviour)?.Call("Awake", null);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var m in GetComponents<MonoBehaviour>())
            {
                // A method that no script has is skipped silently, while Unity's SendMessage logs
                // an error by default when nothing receives it.
                m.Call(methodName, value);
            }
        }

        public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Transform Find(string name) => Engine.objects.Find(g => g.transform.parent == this && g.name == name)?.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal object Call(string method, object value)
        {
            var m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        public void StartCoroutine(string methodName, object value = null)
        {
            StartCoroutine((IEnumerator)Call(methodName, value));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }
    }

    public class Sprite
    {
        public string name;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Return
    }

    public static class Input
    {
        internal static KeyCode down;
        public static bool GetKeyDown(KeyCode key) => key == down;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static string loading;
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;

        // Only Single loads: at the next frame the old scene goes with its coroutines.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Engine.Scenes.Contains(sceneName))
            {
                Console.WriteLine("scene " + sceneName + " is not in the build list");
                return null;
            }
            loading = sceneName;
            return new AsyncOperation();
        }

        internal static void Open()
        {
            active = new Scene { name = loading, buildIndex = Array.IndexOf(Engine.Scenes, loading) };
            loading = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
