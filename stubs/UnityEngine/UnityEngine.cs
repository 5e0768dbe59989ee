// A plain stand-in for the Unity engine, not Unity: only the members that src/ calls, plus the least
// that a host needs to build objects and run frames. No physics beyond touches, no renderer; sound is a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        /// <summary>
        /// Only x and y exist here; Unity's Vector3 also has z.
        /// </summary>
        public float x, y;
        public Vector3(float x, float y) { this.x = x; this.y = y; }
        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 right => new Vector3(1, 0);
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 down => new Vector3(0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f);
    }

    public struct Quaternion { }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        internal static string[] held = { }, down = { };
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString().ToLower());
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Random
    {
        static readonly System.Random roll = new System.Random();
        public static int Range(int min, int max) => roll.Next(min, max);
        public static float Range(float min, float max) => min + (float)roll.NextDouble() * (max - min);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip { public string name; }

    public class Collision2D { public GameObject gameObject; }

    public class GameObject
    {
        public string name, tag;
        public Transform transform = new Transform();
        public Vector3 size; // the box that touches others; none while zero
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept, dying;

        // A prefab is kept out of the scene until Instantiate puts a copy of it there.
        public GameObject(string name, string tag = "Untagged", bool prefab = false)
        {
            this.name = name;
            this.tag = tag;
            this.prefab = prefab;
            if (!prefab) Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (!prefab) Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);
    }

    public class Component
    {
        public GameObject gameObject;
        internal bool started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volume) => Console.WriteLine("sound: " + clip.name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => new AudioSource().PlayOneShot(clip, volume);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void InvokeRepeating(string method, float time, float repeatRate) => StartCoroutine(Repeat(method, time, repeatRate));

        IEnumerator Repeat(string method, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                Engine.Call(this, method);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void Destroy(GameObject gameObject)
        {
            if (gameObject != null) gameObject.dying = true;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name, original.tag) { size = original.size };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components.Select(c => c.Copy()))
            {
                component.gameObject = copy;
                component.started = false;
                copy.components.Add(component);
            }
            foreach (var component in copy.components) Engine.Call(component, "Awake");
            return copy;
        }

        public static void DontDestroyOnLoad(GameObject gameObject) => gameObject.kept = true;
    }

    // The host's side: the objects of the scene, and one frame of the engine's loop.
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
        static HashSet<(GameObject, GameObject)> touching = new();

        internal static void Call(Component component, string method, params object[] args) =>
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static List<Component> Components(bool started) => scene.SelectMany(g => g.components).Where(c => c.started == started).ToList();

        // Runs one frame of dt seconds with these keys ("left", "right", "space") held.
        public static void Frame(float dt, params string[] keys)
        {
            Time.deltaTime = dt;
            Input.down = keys.Except(Input.held).ToArray();
            Input.held = keys;
            foreach (var component in Components(started: false))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (var component in Components(started: true)) Call(component, "Update");
            var due = routines.FindAll(r => r.due <= Time.time);
            routines.RemoveAll(due.Contains);
            foreach (var (owner, routine, _) in due) Resume(owner, routine);
            // FixedUpdate runs once per frame here, after Update and the coroutines; Unity runs it
            // on its own fixed time step, before Update.
            foreach (var component in Components(started: true)) Call(component, "FixedUpdate");
            Touch();
            Remove(g => g.dying);
            if (SceneManagement.SceneManager.next is string next) Load(next);
            Time.time += dt;
        }

        // Each script of two boxes that begin to overlap gets OnCollisionEnter2D with the other object.
        static void Touch()
        {
            var boxes = scene.Where(g => g.size.x > 0 && !g.dying).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    GameObject a = boxes[i], b = boxes[j];
                    // Any two overlapping objects with nonzero size get the call here, with no
                    // colliders or rigidbodies. Unity sends OnCollisionEnter2D only between 2D
                    // colliders when a Rigidbody2D is involved.
                    if (Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x
                        && Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y
                        && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        foreach (var component in a.components.ToList()) Call(component, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                        foreach (var component in b.components.ToList()) Call(component, "OnCollisionEnter2D", new Collision2D { gameObject = a });
                    }
                }
            touching = now;
        }

        static void Remove(Predicate<GameObject> gone)
        {
            scene.RemoveAll(gone);
            routines.RemoveAll(r => !scene.Contains(r.owner.gameObject));
        }

        // Removes all that DontDestroyOnLoad did not keep and builds the scene registered under this name.
        public static void Load(string name)
        {
            SceneManagement.SceneManager.next = null;
            SceneManagement.SceneManager.active = name;
            Remove(g => !g.kept);
            SceneManagement.SceneManager.builds[name]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builds = new Dictionary<string, Action>(); // how the host builds each scene
        internal static string active, next;
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
