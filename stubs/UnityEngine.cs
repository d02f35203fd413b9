// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only the members this
// project calls. Objects and components with their messages, one loaded scene built by
// StandInScenes, Resources, coroutines and WWW; Engine.Frame is the player loop's tick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool IsNull(Object o) => o is null || o.destroyed;

        /// <summary>
        /// Only a GameObject made by StandInScenes.Prefab can be copied, and its template runs
        /// again, so changes made to the loaded prefab do not reach the copy; Unity clones any
        /// Object as it stands.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject prefab = original as GameObject;
            if (prefab is null || prefab.template == null)
            {
                throw new NotSupportedException("only stand-in prefabs are copied");
            }
            return Engine.Build(prefab.template) as T;
        }

        /// <summary>
        /// Returns the first component of the type whether its object is active or not; Unity's
        /// FindObjectOfType skips inactive objects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => Engine.components.OfType<T>().FirstOrDefault();
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> parts = new List<Component>();
        internal readonly Func<GameObject> template;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            parts.Add(transform);
            Engine.roots.Add(transform);
        }

        /// <summary>A prefab: not in the scene; Instantiate builds a new copy with template.</summary>
        internal GameObject(string name, Func<GameObject> template) : this(name)
        {
            Engine.roots.Remove(transform);
            this.template = template;
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable runs, unlike Unity.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            parts.Add(component);
            Engine.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => parts.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too; Unity's parameterless GetComponentInChildren returns
        /// only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>() where T : class =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in parts.ToList())
            {
                received |= Engine.Call(c, methodName, value);
            }
            // A message that no component receives throws here; Unity's SendMessage logs an error
            // instead.
            if (!received)
            {
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        /// <summary>An active object of the loaded scene by name, or by a path from a root.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/', 2);
            foreach (Transform root in Engine.roots.Where(r => r.gameObject.activeSelf))
            {
                Transform found = path.Length == 1 ? Named(root, name) : root.gameObject.name == path[0] ? root.Find(path[1]) : null;
                if (found is not null && found.gameObject.activeInHierarchy)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        static Transform Named(Transform t, string name)
        {
            if (t.gameObject.name == name)
            {
                return t;
            }
            return t.children.Where(c => c.gameObject.activeSelf).Select(c => Named(c, name)).FirstOrDefault(f => f is not null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine to its end at once: WWW has already fetched when it is made.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    /// <summary>Position and rotation are kept in one space: local and world are the same.</summary>
    public sealed class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// worldPositionStays is ignored, since local and world are one space here; Unity
        /// recomputes the local values to keep the world ones when it is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            (parent is null ? Engine.roots : parent.children).Remove(this);
            parent = newParent;
            (parent is null ? Engine.roots : parent.children).Add(this);
        }

        /// <summary>A child by name or by an a/b/c path, active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name) => Find(name);

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

        /// <summary>
        /// Drops trailing zeros, so a unit scale prints as (1, 1, 1); Unity prints a fixed count of
        /// decimals.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Degrees about z, then x, then y, as Unity applies them.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})");
    }

    public class RectOffset
    {
        public int top, left;
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/');
        public static string persistentDataPath => Path.GetTempPath().TrimEnd('/');
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture;
        public Color color = new Color(1, 1, 1, 1);

        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out float value) ? value : 0;
    }

    public class Renderer : Component
    {
        Material mMaterial;
        /// <summary>This renderer's own material instance.</summary>
        public Material material => mMaterial ??= new Material();
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>A stand-in prefab, or the art at Resources/path.png beside the binaries.</summary>
        public static Object Load(string path)
        {
            GameObject prefab = StandInScenes.Prefab(path);
            if (prefab is not null)
            {
                return prefab;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new Texture2D { name = Path.GetFileName(path) } : null;
        }
    }

    /// <summary>Fetches url (file://, http://, https://) when made.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        public string error;
        public Texture2D texture;

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                _ = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : http.GetByteArrayAsync(uri).GetAwaiter().GetResult();
                texture = new Texture2D { name = url };
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    /// <summary>The player loop: the loaded scene's roots and live components, and the frame.</summary>
    public static class Engine
    {
        public static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Component> waking = new List<Component>();
        static readonly List<Component> starting = new List<Component>();
        static int building;

        /// <summary>
        /// A new component gets "" for its null serialized strings, as the serializer gives. Awake and
        /// OnEnable run at once, or once the scene or prefab copy being built is whole.
        /// </summary>
        internal static void Add(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType == typeof(string) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
                    {
                        f.SetValue(c, "");
                    }
                }
            }
            components.Add(c);
            starting.Add(c);
            // Awake and OnEnable run even when the object is inactive; Unity holds them back until
            // the object becomes active.
            if (building > 0)
            {
                waking.Add(c);
            }
            else
            {
                Wake(c);
            }
        }

        static void Wake(Component c)
        {
            Call(c, "Awake", null);
            Call(c, "OnEnable", null);
        }

        internal static GameObject Build(Func<GameObject> make)
        {
            building++;
            GameObject root;
            try
            {
                root = make();
            }
            finally
            {
                building--;
            }
            if (building == 0)
            {
                List<Component> built = waking.ToList();
                waking.Clear();
                built.ForEach(Wake);
            }
            return root;
        }

        /// <summary>Calls the message on the most derived type that declares it, private or public.</summary>
        internal static bool Call(Component c, string message, object value)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(candidate => candidate.Name == message);
                if (m != null)
                {
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
                    return true;
                }
            }
            return false;
        }

        /// <summary>One frame: pending Starts of active objects, then Update on every active component, then the tweens.</summary>
        public static void Frame(float seconds)
        {
            // A component added by a Start starts in the same frame, before its first Update.
            for (List<Component> due; (due = starting.Where(c => c.gameObject.activeInHierarchy).ToList()).Count > 0;)
            {
                starting.RemoveAll(due.Contains);
                foreach (Component c in due.Where(c => !c.destroyed))
                {
                    Call(c, "Start", null);
                }
            }
            foreach (Component c in components.ToList().Where(c => !c.destroyed && c.gameObject.activeInHierarchy))
            {
                Call(c, "Update", null);
            }
            DG.Tweening.Core.TweenManager.Update(seconds);
        }

        internal static void Unload()
        {
            // Every component gets OnDestroy, with no OnDisable first; Unity calls OnDisable
            // before it and calls OnDestroy only on objects that were once active.
            foreach (Component c in components.ToList())
            {
                Call(c, "OnDestroy", null);
            }
            roots.ForEach(Destroy);
            roots.Clear();
            components.Clear();
            starting.Clear();
            DG.Tweening.Core.TweenManager.KillAll();
        }

        static void Destroy(Transform t)
        {
            t.gameObject.destroyed = true;
            t.gameObject.parts.ForEach(c => c.destroyed = true);
            t.children.ForEach(Destroy);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        /// <summary>Destroys the loaded scene, then builds the named one at once.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.Unload();
            Console.WriteLine("scene: load " + sceneName);
            // The new scene is whole before this returns; in Unity a LoadScene completes in the
            // next frame.
            Engine.Build(() => StandInScenes.Build(sceneName));
        }
    }
}
