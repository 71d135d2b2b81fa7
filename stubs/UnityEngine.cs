// Stand-in for the Unity engine, a host that is not rebuilt here: objects, components, the frame and
// the plain services that the game's scripts call. The host (the start, a test) builds the scene,
// registers prefabs with Resources, sets the pointer through Input and steps frames with Host.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        /// <summary>False for null and, once the end of its frame has passed, for a destroyed object.</summary>
        public static implicit operator bool(Object o) => o is object && !o.destroyed;

        /// <summary>Copies the tree with its components' fields; references inside the tree point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            // The rotation argument is ignored in this stub, unlike Unity, which gives the copy
            // that world rotation.
            copy.transform.position = position;
            foreach (Object made in map.Values)
            {
                if (made is Component c && !(c is Transform))
                {
                    Remap(made, map);
                }
            }
            foreach (MonoBehaviour c in copy.GetComponentsInChildren<MonoBehaviour>())
            {
                Host.Awaken(c);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name, parent) { layer = o.layer, active = o.active };
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localScale = o.transform.localScale;
            g.transform.localEulerAngles = o.transform.localEulerAngles;
            map[o] = g;
            map[o.transform] = g.transform;
            foreach (Component c in o.components)
            {
                Component k = c.Copy();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in o.transform.children)
            {
                CopyTree(child.gameObject, g.transform, map);
            }
            return g;
        }

        static void Remap(Object k, Dictionary<Object, Object> map)
        {
            for (Type t = k.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(k);
                    if (v is Object o)
                    {
                        f.SetValue(k, map.TryGetValue(o, out Object n) ? n : o);
                    }
                    else if (v is IList list)
                    {
                        IList fresh = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType());
                        for (int i = 0; i < list.Count; i++)
                        {
                            object item = list[i] is Object e && map.TryGetValue(e, out Object n) ? n : list[i];
                            if (fresh.IsFixedSize) fresh[i] = item; else fresh.Add(item);
                        }
                        f.SetValue(k, fresh);
                    }
                }
            }
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.doomed.Add(obj);
    }

    public sealed class GameObject : Object
    {
        public readonly Transform transform;
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject", Transform parent = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            transform.parent = parent;
            Host.scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag flips here. This stub never sends OnEnable or OnDisable, and Awake waits
        /// for the next Host.Frame, whereas Unity sends them, and a first Awake, inside SetActive.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here and runs at the next Host.Frame instead; Unity calls Awake
            // inside AddComponent when the object is active.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>This object's and its children's components, active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        internal void Send(string message, object arg)
        {
            foreach (MonoBehaviour c in components.OfType<MonoBehaviour>().ToList())
            {
                c.Send(message, arg);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        List<(string name, IEnumerator routine)> routines = new List<(string, IEnumerator)>();

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Send(methodName, null);
            routines.Add((methodName, routine));
            if (!routine.MoveNext()) routines.RemoveAll(r => r.routine == routine);
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        /// <summary>Every running coroutine goes on to its next yield; a yield waits one frame.</summary>
        internal void StepRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (routines.Contains(r) && !r.routine.MoveNext()) routines.Remove(r);
            }
        }

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            c.routines = new List<(string, IEnumerator)>();
            return c;
        }

        /// <summary>Calls the script's method of that name, if it has one; an exception is logged, as the engine does.</summary>
        internal object Send(string message, object arg)
        {
            var key = (GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public sealed class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = p;
            }
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 position
        {
            // Only the parent's position and scale are used, never its rotation, whereas Unity's
            // Transform applies the parent's rotation as well.
            get => _parent == null ? localPosition : _parent.position + _parent.TransformVector(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;
        public Vector3 TransformVector(Vector3 v) => Vector3.Scale(lossyScale, v);
        public Vector3 InverseTransformVector(Vector3 v)
        {
            Vector3 s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        public Vector3 InverseTransformPoint(Vector3 p) => InverseTransformVector(p - position);
    }

    /// <summary>The host's side of the engine: the scene and the frame.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();

        /// <summary>One frame of 1/60 s: Awake, Start, the physics step, Update, coroutines, tweens, then destroys.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Input.Frame();
            foreach (MonoBehaviour c in Live<MonoBehaviour>()) Awaken(c);
            foreach (MonoBehaviour c in Live<MonoBehaviour>())
            {
                if (!c.started && c.enabled && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    c.Send("Start", null);
                }
            }
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour c in Live<MonoBehaviour>())
            {
                if (c.started && c.enabled && c.gameObject.activeInHierarchy) c.Send("Update", null);
            }
            // Live skips inactive objects, so the coroutines of an object made inactive are only
            // paused here and go on once it is active again; Unity stops them when the object is
            // deactivated.
            foreach (MonoBehaviour c in Live<MonoBehaviour>()) c.StepRoutines();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (Object o in doomed.ToList()) Remove(o);
            doomed.Clear();
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }

        /// <summary>Empties the scene, the prefabs and the tweens, for a new scene.</summary>
        public static void Clear()
        {
            foreach (GameObject g in scene.ToList()) Remove(g);
            doomed.Clear();
            Resources.assets.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            Input.mouseHeld = false;
            Input.Frame();
        }

        internal static void Awaken(MonoBehaviour c)
        {
            if (!c.awoken && c.gameObject.activeInHierarchy)
            {
                c.awoken = true;
                c.Send("Awake", null);
            }
        }

        internal static List<T> Live<T>() =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Takes a tree out of the scene, as a prefab asset or once destroyed.</summary>
        internal static void Remove(Object o, bool destroy = true)
        {
            if (o is GameObject g)
            {
                scene.Remove(g);
                g.destroyed = destroy;
                foreach (Component c in g.components) c.destroyed = destroy;
                foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject, destroy);
                if (destroy) g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s in this stub, whereas Unity gives the measured time of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    /// <summary>The pointer: the host sets its position and whether button 0 is held.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        static bool held, wasHeld;
        internal static void Frame()
        {
            wasHeld = held;
            held = mouseHeld;
        }
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Ints by key, kept in a file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string[] kv in File.ReadAllLines(path).Select(l => l.Split('=')))
                {
                    values[kv[0]] = int.Parse(kv[1]);
                }
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // The whole file is rewritten on every SetInt, whereas Unity writes PlayerPrefs to
            // storage on PlayerPrefs.Save or when the application quits.
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
        /// <summary>
        /// Only the values in memory are cleared; the file keeps the old keys until the next SetInt
        /// rewrites it. Unity's DeleteAll removes the stored keys.
        /// </summary>
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>What the host registered under a path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host side: takes the tree out of the scene as a prefab.</summary>
        public static void Add(string path, GameObject prefab)
        {
            Host.Remove(prefab, false);
            assets[path] = prefab;
        }

        public static Object Load(string path) => assets.TryGetValue(path, out Object a) ? a : null;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// This returns the first camera on an active object, with no tag check, whereas Unity
        /// returns the enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Live<Camera>().FirstOrDefault();
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    /// <summary>Plays nothing: prints the sound and counts as playing for clipLength seconds.</summary>
    public class AudioSource : Behaviour
    {
        public float clipLength = 1f;
        float playedAt = float.MinValue;
        public bool isPlaying => Time.time - playedAt < clipLength;
        public void Play()
        {
            playedAt = Time.time;
            Debug.Log("[sound] " + name);
        }
    }

    /// <summary>Runs no animation: prints the trigger.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string trigger) => Debug.Log("[animation] " + name + ": " + trigger);
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// A plain field, so copies made by Instantiate share one Material with the prefab. Unity's
        /// renderer.material instead gives each renderer its own copy on first access.
        /// </summary>
        public Material material = new Material();
    }

    public class SkinnedMeshRenderer : Component { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0f;
        public void SetFloat(string property, float value) => floats[property] = value;
    }

    public class Texture2D : Object { }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>The Android bridge: prints each call.</summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) =>
            Debug.Log("[java] " + methodName + "(" + string.Join(", ", args) + ")");
    }
}
