// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.SocialPlatforms):
// objects, components, transforms, frames, coroutines, simple 2D motion, PlayerPrefs and scene loading,
// only as far as the scripts in src/ and the host in example/ use them. No rendering, sound or collision
// detection: the host reports contacts. Engine is not Unity's; it is the frame loop that Unity's player runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The copy is always active, has no children, and its components are shallow copies whose
        /// references still point at the original's objects; Unity keeps the original's active
        /// state, copies the whole hierarchy and points references inside it at the new copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// A tag that no object carries gives null here, even one that was never defined, where
        /// Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Begin(this, routine);
            return new Coroutine();
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
    }

    /// <summary>Children keep their offset to the parent when it moves (positions only).</summary>
    public class Transform : Component
    {
        Vector3 pos;
        Transform up;
        readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => pos;
            set
            {
                var d = value - pos;
                pos = value;
                foreach (var c in children) c.position += d;
            }
        }
        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    /// <summary>
    /// Not Unity's: the player loop. One Frame is 0.02 s of game time times Time.timeScale: Awake and
    /// Start, queued input, Update, FixedUpdate, coroutines, bodies, then Destroy and a pending scene load.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        static List<Action> later = new List<Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static double now;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        public static void Frame(Action input = null)
        {
            frame++;
            now += Step * Time.timeScale;
            Wake();
            var queued = later;
            later = new List<Action>();
            foreach (var a in queued) a();
            input?.Invoke();
            var live = Behaviours().Where(b => b.started).ToList();
            Time.deltaTime = Step * Time.timeScale;
            // Update runs before FixedUpdate, and FixedUpdate exactly once per frame while time is
            // running; Unity's loop runs the fixed steps first, as many as the elapsed time needs,
            // which can be none or several.
            foreach (var b in live) if (b.isActiveAndEnabled) Call(b, "Update");
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Step;
                foreach (var b in live) if (b.isActiveAndEnabled) Call(b, "FixedUpdate");
                Time.deltaTime = Step * Time.timeScale;
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && now >= r.until - 1e-6) Resume(r);
            }
            foreach (var body in scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                body.Move(Step * Time.timeScale);
            foreach (var g in doomed) Remove(g);
            doomed.Clear();
            SceneManager.Advance();
            Wake();
            Input.Clear();
        }

        /// <summary>Runs an action at the start of the next frame (a contact's exit).</summary>
        public static void Later(Action action) => later.Add(action);

        /// <summary>Calls a message such as OnCollisionEnter2D on every script of the object that has it.</summary>
        public static void Send(GameObject target, string message, object argument)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, message, argument);
        }

        internal static void Clear()
        {
            foreach (var g in scene) g.destroyed = true;
            scene.Clear();
            doomed.Clear();
            later.Clear();
            routines.Clear();
        }

        internal static void Begin(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        static IEnumerable<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>());

        static void Wake()
        {
            for (bool more = true; more;)
            {
                more = false;
                foreach (var b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
                {
                    b.awoken = more = true;
                    Call(b, "Awake");
                }
                foreach (var b in Behaviours().Where(b => !b.started && b.isActiveAndEnabled).ToList())
                {
                    b.started = more = true;
                    Call(b, "Start");
                }
            }
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            scene.Remove(g);
            g.transform.parent = null;
            for (int i = g.transform.childCount - 1; i >= 0; i--) Remove(g.transform.GetChild(i).gameObject);
        }

        static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float deltaTime = Engine.Step;
        public static float timeScale = 1f;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        static double Length(Vector3 v) => Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        public static float Angle(Vector3 from, Vector3 to)
        {
            double m = Length(from) * Length(to);
            if (m < 1e-15) return 0;
            return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / m, -1, 1)) * 180 / Math.PI);
        }
    }

    /// <summary>Holds only its Euler angles: nothing here rotates.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)Math.Ceiling(f);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    /// <summary>Kept in memory for the whole run of the program.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T fallback) => prefs.TryGetValue(key, out var v) && v is T t ? t : fallback;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    /// <summary>Velocity, gravity and forces on a mass of 1; no collisions.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        Vector2 force;

        public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);

        internal void Move(float dt)
        {
            if (constraints == RigidbodyConstraints2D.FreezeAll)
            {
                velocity = force = default;
                return;
            }
            velocity = new Vector2(velocity.x + force.x * Engine.Step, velocity.y + force.y * Engine.Step - 9.81f * gravityScale * dt);
            force = default;
            var p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
        }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class PointEffector2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying never goes back to false here; in Unity it turns false once the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    /// <summary>An orthographic view 10 units high, centred on the camera.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            float h = 10, w = h * Screen.width / Screen.height;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
        }
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool down, up;
        /// <summary>
        /// Only button 0 is ever down or up here, while Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        /// <summary>Not Unity's: the host's finger goes down (or up) at a screen point for one frame.</summary>
        public static void Touch(bool press, Vector3 at)
        {
            mousePosition = at;
            down = press;
            up = !press;
        }
        internal static void Clear() => down = up = false;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static event Action quitting;
        /// <summary>
        /// Quit only raises quitting, which the host uses to stop reading commands; a built Unity
        /// player closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        /// <summary>
        /// With no platform activated, Active is null and these calls throw, whereas Unity falls
        /// back to a default local platform.
        /// </summary>
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>A load happens at the end of the frame; an async one over three frames.</summary>
    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static string next;
        static AsyncOperation op;

        /// <summary>Not Unity's: the host registers each scene's builder, in build order.</summary>
        public static void Register(string name, Action build) => scenes.Add((name, build));

        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) => next = name;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            next = scenes[sceneBuildIndex].name;
            return op = new AsyncOperation();
        }

        internal static void Advance()
        {
            if (next == null || op != null && (op.progress += 0.3f) < 0.9f) return;
            Engine.Clear();
            // A name that was never registered throws here at the end of the frame; Unity logs an
            // error and keeps the current scene.
            var build = scenes.First(s => s.name == next).build;
            next = null;
            if (op != null) (op.isDone, op.progress, op) = (true, 1, null);
            build();
        }
    }
}
