// Stands in for the Unity engine and the device: only the members that the game's scripts and the
// example call. What reaches the device (scene loads, platform calls, sounds, quit) is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Components of type T on active objects, disabled ones included.</summary>
        public static T[] FindObjectsOfType<T>()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>Takes a GameObject and its children out of the scene.</summary>
        public static void Destroy(Object o)
        {
            // Removal is immediate and only a GameObject is accepted; Unity destroys at the end of
            // the frame and can also destroy a component.
            foreach (Transform t in ((GameObject)o).GetComponentsInChildren<Transform>(true))
                GameObject.all.Remove(t.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives a new GameObject a plain
            // Transform.
            transform = (Transform)AddComponent(typeof(RectTransform));
            foreach (Type t in components)
                AddComponent(t);
            all.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes. Unity would also run OnEnable or OnDisable, and Awake on the
            // first activation.
            active = value;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // The name is copied once; in Unity a component's name is always its GameObject's
            // name.
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return new T[0];
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        /// <summary>The active object whose path ends with name, e.g. "Menu/btnPlay".</summary>
        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.activeInHierarchy && ("/" + g.Path()).EndsWith("/" + name));
        }

        string Path()
        {
            return transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>(bool includeInactive) where T : Component
        {
            // includeInactive is ignored, so inactive parents are searched too; Unity skips them
            // when it is false.
            T found = null;
            for (Transform t = transform; t != null && found == null; t = t.parent)
                found = t.GetComponent<T>();
            return found;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Transform parent { get; private set; }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform Find(string n)
        {
            // Matches direct children by exact name only; Unity's Transform.Find also follows a
            // path such as a/b.
            return children.Find(c => c.name == n);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Time.pending.Add(new KeyValuePair<float, Action>(Time.time + time, () =>
            {
                if (GameObject.all.Contains(gameObject))
                    GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
            }));
        }
    }

    public static class Time
    {
        internal static readonly List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();
        public static float timeScale = 1;
        public static float time { get; private set; }

        /// <summary>
        /// The host's frame: a scene asked for in the last one loads, then seconds of real time pass,
        /// scaled, and what falls due runs.
        /// </summary>
        public static void Pass(float seconds)
        {
            SceneManagement.SceneManager.EndFrame();
            time += seconds * timeScale;
            foreach (KeyValuePair<float, Action> p in pending.Where(p => p.Key <= time).OrderBy(p => p.Key).ToList())
            {
                pending.Remove(p);
                p.Value();
            }
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>Disabling a source stops it.</summary>
        public override bool enabled
        {
            get { return base.enabled; }
            set { base.enabled = value; if (!value) Stop(); }
        }

        public void Play()
        {
            isPlaying = Audible(clip);
        }

        public void PlayOneShot(AudioClip c)
        {
            Audible(c);
        }

        public void Stop()
        {
            if (isPlaying)
                Console.WriteLine("stop " + clip.name);
            isPlaying = false;
        }

        bool Audible(AudioClip c)
        {
            bool audible = enabled && gameObject.activeInHierarchy;
            if (audible)
                Console.WriteLine("play " + c.name);
            return audible;
        }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android " + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : new()
        {
            // The class and field names are ignored and a new empty object comes back; Unity reads
            // the static field of the Java class.
            return new T();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction calls = delegate { };

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls();
        }
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls = delegate { };

        public void AddListener(UnityAction<T0> call)
        {
            calls += call;
        }

        public void Invoke(T0 arg0)
        {
            calls(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Dropdown : Behaviour
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        /// <summary>A changed value fires onValueChanged; the same one doesn't.</summary>
        public int value
        {
            get { return current; }
            set { if (value == current) return; current = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>The build's scenes by index, as the host lists them.</summary>
        public static string[] scenesInBuild = new string[0];
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        static Scene active;
        static string next;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(scenesInBuild[sceneBuildIndex]);
        }

        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }

        internal static void EndFrame()
        {
            if (next == null)
                return;
            Console.WriteLine("scene " + next);
            active = new Scene { name = next };
            next = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
