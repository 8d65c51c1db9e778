// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members that src/
// uses, plus the host-side ones that example/ and tests/ need: Application.sceneLoader,
// Application.Load and Application.RunFrame load the scene and step frames, Input.Press feeds keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o)
        {
            return (object)o != null;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Only active objects are found, as in Unity.
        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Calls the method of that name after a delay in game time.
        public void Invoke(string methodName, float time)
        {
            Application.invokes.Add((Time.time + time, this, methodName));
        }

        // Messages are found by name, private ones included, as Unity does.
        internal void SendMessage(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static Action sceneLoader; // the host's: builds the scene in code
        internal static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool loading;

        public static void LoadLevel(int level)
        {
            loadedLevel = level;
            loading = true;
        }

        // Clears the scene and its pending Invokes, then has the host build it again.
        public static void Load()
        {
            GameObject.scene.Clear();
            invokes.Clear();
            touching.Clear();
            loading = false;
            sceneLoader();
        }

        // One frame of 0.02 s of game time.
        public static void RunFrame()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.SendMessage("Start");
            }
            if (Time.timeScale != 0)
            {
                // FixedUpdate runs exactly once per frame and is skipped when timeScale is 0. In
                // Unity, by contrast, the number of fixed steps per frame follows the elapsed
                // time.
                Send("FixedUpdate");
                Triggers();
            }
            Send("Update");
            Time.time += Time.deltaTime * Time.timeScale;
            var due = invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList();
            invokes.RemoveAll(i => i.time <= Time.time);
            foreach (var i in due)
            {
                i.target.SendMessage(i.method);
            }
            Input.keys.Clear();
            if (loading)
            {
                Load();
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                b.SendMessage(message);
            }
        }

        // Enter and exit messages for pairs of active circle colliders, sent to both objects.
        static void Triggers()
        {
            List<Collider2D> colliders = GameObject.scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider2D>()).Where(c => c).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector2 d = colliders[i].transform.position - colliders[j].transform.position;
                    // Contact is a plain circle-distance test that needs no Rigidbody2D or trigger
                    // flag, whereas Unity needs a Rigidbody2D for trigger messages.
                    if (d.magnitude < colliders[i].radius + colliders[j].radius)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Contact(a, b, "OnTriggerEnter2D");
                Contact(b, a, "OnTriggerEnter2D");
            }
            foreach (var (a, b) in touching.Except(now))
            {
                Contact(a, b, "OnTriggerExit2D");
                Contact(b, a, "OnTriggerExit2D");
            }
            touching = now;
        }

        static void Contact(Collider2D self, Collider2D other, string message)
        {
            if (!self.gameObject.activeSelf)
            {
                return;
            }
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>())
            {
                b.SendMessage(message, other);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// This stays 0.02 even when timeScale is 0, unlike Unity, where deltaTime is scaled and is
        /// 0 while paused; here only Time.time is scaled.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // Max is never returned because NextDouble is below 1, unlike Unity's float Range,
            // which includes max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode { R, Space, T }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        // The host's: the key is down for the next frame.
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }
    }

    // Kept in memory for the life of the process, so restarts keep progress.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is ignored, unlike Unity, which draws it above the field in the
        /// Inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
