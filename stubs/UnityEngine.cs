// Stand-in for the Unity engine, not the real thing: only the members that src/ calls, plus the host's
// minimum (new GameObject, AddComponent, SendMessage, the scene's objects and the clock Time.Advance).
// It draws, plays and fetches nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Includes components of objects whose activeSelf is false, unlike Unity, whose
        /// FindObjectOfType skips inactive objects by default.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.scene.SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Removes the object from the scene at once, unlike Unity, which destroys it only after
        /// the current frame's Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);
    }

    public class GameObject : Object
    {
        /// <summary>The current scene's objects.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Calls the method of that name, private ones too, on each of the object's scripts.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToList())
                Call(component, methodName, value);
        }

        internal static void Call(Component component, string methodName, object value = null)
        {
            var method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Time.Schedule(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Time.Schedule(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Time.Cancel(this, methodName);
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip?.name);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Time
    {
        public static float timeScale = 1;
        static double now;
        static readonly List<(Component target, string method, double due, double repeat)> calls =
            new List<(Component, string, double, double)>();

        internal static void Schedule(Component target, string method, double delay, double repeat) =>
            calls.Add((target, method, now + delay, repeat));

        internal static void Clear() => calls.Clear();

        internal static void Cancel(Component target, string method) =>
            calls.RemoveAll(c => c.target == target && c.method == method);

        /// <summary>The host's clock: moves game time on by seconds x timeScale and runs the
        /// Invoke and InvokeRepeating calls that fall due.</summary>
        public static void Advance(float seconds)
        {
            now += seconds * timeScale;
            while (calls.Count > 0)
            {
                var call = calls.MinBy(c => c.due);
                if (call.due > now + 1e-6) break; // not due yet, allowing for rounding of frame lengths
                calls.Remove(call);
                if (call.repeat > 0) calls.Add((call.target, call.method, call.due + call.repeat, call.repeat));
                GameObject.Call(call.target, call.method);
            }
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for, for the host to load; null when none is waiting.</summary>
        public static string requested;

        /// <summary>
        /// Empties the scene and pending Invoke calls at once and builds nothing, unlike Unity,
        /// which loads the named scene's objects during the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            Time.Clear();
            requested = sceneName;
        }
    }
}
