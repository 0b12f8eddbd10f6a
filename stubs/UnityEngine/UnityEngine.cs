// A plain stand-in for the Unity engine, which can't be had here: only the members the scripts in src/
// call, and the few that example/ uses to drive it (Engine, Input.Hold, SceneManager.scenes,
// Application.quit, the GameObject constructor). No renderer, no physics: trigger boxes only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        static bool Dead(Object o) => (object)o == null || o.destroyed || o is Component c && c.gameObject.destroyed;
        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        // The object leaves at the end of the frame.
        public static void Destroy(GameObject o) => Engine.dying.Add(o);
        public static void DontDestroyOnLoad(GameObject o) => o.kept = true;

        public static GameObject Instantiate(GameObject template, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the clone is a shallow copy: fields of each copied component that
            // point at the template's objects still point there, and no Awake runs.
            var o = new GameObject(template.name + "(Clone)") { tag = template.tag };
            o.parts.Clear();
            foreach (var part in template.parts)
            {
                var copy = (Component)part.MemberwiseClone();
                copy.gameObject = o;
                o.parts.Add(copy);
            }
            o.transform.position = position;
            o.transform.rotation = rotation;
            return o;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> parts = new();

        /// <summary>A prefab is a template that takes no part in frames until it is instantiated.</summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!prefab) Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        /// <summary>
        /// Only the flag changes: unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            parts.Add(part);
            return part;
        }
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position, localScale = new(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public void Translate(Vector3 local) => position = position + rotation * local;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static readonly Vector3 down = new(0, -1, 0), left = new(-1, 0, 0), right = new(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static readonly Quaternion identity = new(0, 0, 0, 1);
        // Degrees about z, then x, then y, as in Unity.
        public static Quaternion Euler(float x, float y, float z) => Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
        static Quaternion Turn(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360, s = MathF.Sin(half);
            return new(ax * s, ay * s, az * s, MathF.Cos(half));
        }
        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth, so Time.time is frames / 60, unlike Unity, whose frame time
        /// varies.
        /// </summary>
        public const float deltaTime = 1 / 60f;
        public static float time { get; internal set; }
    }

    public enum KeyCode { A, D, R, Space, Return, LeftArrow, RightArrow }

    public static class Input
    {
        static HashSet<KeyCode> held = new(), last = new();
        internal static HashSet<KeyCode> down = new();
        /// <summary>The host presses these keys anew and holds them until the next call.</summary>
        public static void Hold(IEnumerable<KeyCode> keys) { held = new(keys); last.Clear(); }
        internal static void Frame() { down = new(held.Except(last)); last = new(held); }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// The upper bound is never returned here, while Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        /// <summary>
        /// The file is read on each call and rewritten on each SetFloat, one key=value a line;
        /// Unity keeps prefs in memory and writes them at quit or Save.
        /// </summary>
        static Dictionary<string, string> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new();
        public static float GetFloat(string key, float fallback) =>
            Load().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : fallback;
        public static void SetFloat(string key, float value)
        {
            var prefs = Load();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    // The speaker and the animation: each writes a line to standard output.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine("sound: " + clip?.name);
    }

    public class Animator : Component
    {
        public void SetTrigger(string trigger) => Console.WriteLine("animator: " + trigger);
    }

    public class Collider2D : Component
    {
        public Vector3 size = new(1, 1, 0);
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() => quit = true;
    }

    /// <summary>The frame loop that Unity's player runs, one call of Frame a frame.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> dying = new();
        static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new();
        static int frames;

        public static void Reset()
        {
            objects.Clear(); dying.Clear(); routines.Clear(); touching.Clear();
            frames = 0; Time.time = 0; Application.quit = false; SceneManagement.SceneManager.next = -1;
            Input.Hold(new KeyCode[0]);
        }

        public static void Frame()
        {
            Time.time = ++frames * Time.deltaTime;
            Input.Frame();
            // Objects that a Start creates get their own Start in the same loop.
            for (int i = 0; i < objects.Count; i++)
                foreach (var b in Scripts(objects[i]).Where(b => !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            var colliders = objects.Where(o => o.activeSelf).SelectMany(o => o.parts.OfType<Collider2D>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    // Only position and size count here: unlike Unity, scale and rotation are
                    // ignored and no Rigidbody2D is needed for trigger messages.
                    if (Math.Abs(p.x - q.x) * 2 >= a.size.x + b.size.x || Math.Abs(p.y - q.y) * 2 >= a.size.y + b.size.y)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        foreach (var s in Scripts(a.gameObject)) Call(s, "OnTriggerEnter2D", b);
                        foreach (var s in Scripts(b.gameObject)) Call(s, "OnTriggerEnter2D", a);
                    }
                }
            foreach (var b in objects.SelectMany(Scripts).Where(b => b.started).ToList()) Call(b, "Update");
            var waiting = routines;
            routines = new();
            foreach (var r in waiting)
                if (r.owner.gameObject.destroyed) continue;
                else if (r.due > Time.time + 1e-4f) routines.Add(r);
                else Log(() => Resume(r.owner, r.routine), r.owner.GetType().Name);
            dying.ForEach(Remove);
            dying.Clear();
            int scene = SceneManagement.SceneManager.next;
            if (scene < 0) return;
            SceneManagement.SceneManager.next = -1;
            objects.Where(o => !o.kept).ToList().ForEach(Remove);
            SceneManagement.SceneManager.scenes[scene]();
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject o) => o.activeSelf ? o.parts.OfType<MonoBehaviour>() : new MonoBehaviour[0];

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        static void Call(MonoBehaviour b, string method, params object[] args) => Log(() =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args),
            b.GetType().Name + "." + method);

        // A script's exception is logged as one line, as Unity does, and the frame goes on.
        static void Log(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException ? e.InnerException : e;
                Console.Error.WriteLine($"{cause.GetType().Name} in {where}: {cause.Message}");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's builder of each scene, by build index.</summary>
        public static Action[] scenes;
        internal static int next = -1;
        public static void LoadScene(int index) => next = index;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        /// <summary>
        /// A plain Action, null unless set, where Unity has a UnityEvent with listeners.
        /// </summary>
        public Action onClick;
    }
}
