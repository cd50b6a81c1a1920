// A plain stand-in for the Unity engine, not the engine itself: only what the scripts in src/ and the
// host in example/ call, with a player loop that the host drives one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        /// <summary>
        /// Unlike Unity, which gives a zero vector for any magnitude below a small epsilon, this
        /// stub returns the vector unchanged, and only when its magnitude is exactly zero.
        /// </summary>
        public Vector3 normalized => magnitude == 0 ? this : this / magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        Quaternion(Vector3 v, float w) : this(v.x, v.y, v.z, w) { }
        Vector3 xyz => new Vector3(x, y, z);

        public static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360;
            return new Quaternion(axis.normalized * (float)Math.Sin(half), (float)Math.Cos(half));
        }

        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            var q = new Quaternion(Vector3.Cross(from, to), from.magnitude * to.magnitude + Vector3.Dot(from, to));
            float n = (float)Math.Sqrt(Vector3.Dot(q.xyz, q.xyz) + q.w * q.w);
            return new Quaternion(q.xyz / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) =>
            new Quaternion(a.w * b.xyz + b.w * a.xyz + Vector3.Cross(a.xyz, b.xyz), a.w * b.w - Vector3.Dot(a.xyz, b.xyz));

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 t = 2 * Vector3.Cross(q.xyz, v);
            return v + q.w * t + Vector3.Cross(q.xyz, t);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 180 / PI;
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// In Unity, deltaTime is the real time since the last frame and equals fixedDeltaTime only
        /// inside FixedUpdate. Here it is always the fixed step, 0.02 unless changed.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
    }

    public class WaitForFixedUpdate { }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string name;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => active = value;
        public static GameObject Find(string name) => all.FirstOrDefault(o => o.active && o.name == name);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        /// <summary>
        /// gravityScale and mass are stored but never read. Frame moves a body only by its
        /// velocity, while Unity's physics also pulls a body down by gravity times this scale.
        /// </summary>
        public float gravityScale = 1;
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// With no clip or audio, Play only sets the flag, and nothing here ever clears it. In
        /// Unity, isPlaying turns false again once the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    /// <summary>
    /// Orthographic, 50 pixels a world unit, with world (0, 0) at the centre of an 800 x 600 screen.
    /// </summary>
    public class Camera
    {
        public static Camera main = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * 50 + 400, p.y * 50 + 300, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - 400) / 50, (p.y - 300) / 50, p.z);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool held, pressed, released;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;

        public static void Press(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            held = pressed = true;
        }

        public static void Release()
        {
            held = false;
            released = true;
        }
    }

    /// <summary>
    /// Runs the engine's frame for the host: one fixed step a frame.
    /// </summary>
    public static class PlayerLoop
    {
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        static GameObject pressedObject;

        static IEnumerable<MonoBehaviour> Scripts() =>
            GameObject.all.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();

        static void Send(MonoBehaviour script, string message)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method?.Invoke(script, null) is IEnumerator routine && routine.MoveNext())
                coroutines.Add(routine);
        }

        static void SendMouse(string message)
        {
            if (pressedObject != null)
                foreach (var script in pressedObject.components.OfType<MonoBehaviour>())
                    Send(script, message);
        }

        public static void Frame()
        {
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (var script in Scripts())
                Send(script, "FixedUpdate");
            foreach (var body in GameObject.all.Where(o => o.active).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            // Every coroutine resumes here once a frame, after the fixed step, whatever it
            // yielded. Unity resumes a yield of null after Update instead, and honours the timing
            // of other yield instructions.
            coroutines.RemoveAll(routine => !routine.MoveNext());
            if (Input.pressed)
            {
                Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pressedObject = GameObject.all.FirstOrDefault(o => o.active && o.GetComponent<CircleCollider2D>() is CircleCollider2D c
                    && Vector3.Distance(point, o.transform.position) <= c.radius);
                SendMouse("OnMouseDown");
            }
            if (Input.released)
            {
                SendMouse("OnMouseUp");
                pressedObject = null;
            }
            foreach (var script in Scripts())
                Send(script, "Update");
            Input.pressed = Input.released = false;
        }

        /// <summary>
        /// Drops every object, coroutine and input state, as loading a fresh scene does.
        /// </summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            coroutines.Clear();
            pressedObject = null;
            Input.mousePosition = new Vector3();
            Input.held = Input.pressed = Input.released = false;
            SceneManagement.SceneManager.loaded = null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ClickEvent onClick = new ClickEvent();

        public class ClickEvent
        {
            Action listeners;
            public void AddListener(Action listener) => listeners += listener;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// There are no scene files: it records the name of the scene last asked for.
    /// </summary>
    public static class SceneManager
    {
        public static string loaded;
        public static void LoadScene(string name) => loaded = name;
    }
}
