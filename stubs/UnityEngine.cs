// Stand-in for the Unity engine: what src/ and the host's part (example/, tests/) call. No
// renderer, no sound; one struct serves as Vector2 and Vector3.
global using Vector3 = UnityEngine.Vector2;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new();
        public static List<(float at, Action run)> tasks = new();
        static HashSet<MonoBehaviour> started = new();
        public static List<T> Components<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

        public static void Touch(GameObject a, GameObject b)
        {
            a.GetComponent<Collider2D>().contacts.Add(b);
            foreach (var s in a.components.OfType<MonoBehaviour>()) s.Send("OnCollisionEnter2D", new Collision2D(b));
        }

        /// <summary>
        /// Unlike Unity, where physics runs before Update, each frame here runs Start, Update, due
        /// Invoke and coroutine tasks, then a fixed physics step with 9.81 gravity and 0.4 g ground
        /// friction, then LateUpdate.
        /// </summary>
        public static void Frame()
        {
            float dt = Time.deltaTime;
            Time.time += dt;
            var all = Components<MonoBehaviour>();
            var earlier = tasks.ToList();
            foreach (var b in all.Where(started.Add).ToList()) b.Send("Start");
            foreach (var b in all) b.Send("Update");
            foreach (var t in earlier.Where(t => t.at <= Time.time)) { tasks.Remove(t); t.run(); }
            foreach (var r in Components<Rigidbody2D>())
            {
                var c = r.GetComponent<Collider2D>().contacts;
                if (r.velocity.y > 0) c.Clear();
                if (c.Count == 0) r.velocity.y -= 9.81f * dt;
                else r.velocity = new Vector2(Math.Sign(r.velocity.x) * Math.Max(0, Math.Abs(r.velocity.x) - 0.4f * 9.81f * dt), 0);
                r.transform.position = r.velocity * dt + r.transform.position;
            }
            foreach (var b in all) b.Send("LateUpdate");
        }
    }

    public class GameObject
    {
        public string name, tag;
        public int layer;
        public Transform transform = new();
        public List<Component> components = new();
        public GameObject(string name = "New Game Object") { this.name = name; Engine.objects.Add(this); }
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        void Later(Action run, float seconds) => Engine.tasks.Add((Time.time + seconds, run));
        public void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        public void Invoke(string method, float seconds) => Later(() => Send(method), seconds);
        public void StartCoroutine(IEnumerator e) { if (e.MoveNext()) Later(() => StartCoroutine(e), (e.Current as WaitForSeconds)?.seconds ?? 0); }
        /// <summary>
        /// Unlike Unity, the copy keeps the plain name and gets no components.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            new GameObject(original.name) { tag = original.tag, layer = original.layer, transform = { position = position, rotation = rotation } };
        /// <summary>
        /// Removal is immediate, where Unity waits until the end of the frame.
        /// </summary>
        public static void Destroy(GameObject o) { Engine.objects.Remove(o); Engine.Components<Collider2D>().ForEach(c => c.contacts.Remove(o)); }
    }

    public class Transform { public Vector3 position, localScale = new(1, 1, 1); public Quaternion rotation; }
    public struct Quaternion { }
    public record struct LayerMask(int value);
    public record Collision2D(GameObject gameObject);
    public record WaitForSeconds(float seconds);

    public record struct Vector2(float x, float y, float z = 0)
    {
        public static Vector2 up => new(0, 1);
        public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b + a * -1) * t;
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Mass and force mode are ignored: the force acts as one 0.02-second step on a unit mass.
        /// </summary>
        public void AddForce(Vector2 f) => velocity += f * 0.02f;
    }

    public class Collider2D : Component
    {
        public HashSet<GameObject> contacts = new();
        public bool IsTouchingLayers(LayerMask mask) => contacts.Any(o => (mask.value >> o.layer & 1) == 1);
    }

    public class Animator : Component
    {
        public Dictionary<string, object> values = new();
        public void SetFloat(string name, float v) => values[name] = v;
        public void SetBool(string name, bool v) => values[name] = v;
        public bool GetBool(string name) => values.GetValueOrDefault(name) is true;
    }

    public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<string> buttons = new();
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static float GetAxisRaw(string name) => Math.Sign(GetAxis(name));
        public static bool GetButton(string name) => buttons.Contains(name);
    }

    public static class Time { public static float deltaTime = 1 / 60f, time; }
    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    public static class Application { public static bool hasQuit; public static void Quit() => hasQuit = true; }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static Action<int> build;
        static Scene active;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// The new scene replaces the old at once, where Unity finishes loading in a later frame.
        /// </summary>
        public static void LoadScene(int index) { active = new(index); Engine.objects.Clear(); Engine.tasks.Clear(); build(index); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        public EventSystem() => current = this;
        public void SetSelectedGameObject(GameObject g) => currentSelectedGameObject = g;
    }
}
