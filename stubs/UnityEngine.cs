// Stand-in for Unity's engine (UnityEngine), which is not on these machines: only the members that
// the game's scripts, the example and the tests call, plus Host.Play, the frame loop that Unity
// runs itself. It draws nothing and has no physics: the host sends the triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // A destroyed object, or one of an ended scene, counts as false, as in Unity.
        public static implicit operator bool(Object o) {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Takes effect at once, and only on the object given, so the components of a destroyed
        /// GameObject still count as true; Unity destroys at the end of the frame and takes a
        /// GameObject's components with it.
        /// </summary>
        public static void Destroy(Object o) {
            o.destroyed = true;
            if (o is Component c)
                c.gameObject.components.Remove(c);
        }

        public static T FindObjectOfType<T>() where T : Object {
            return Host.objects.Where(g => g.Live).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        // This object's components and those of every object below it.
        public T[] GetComponentsInChildren<T>() {
            // Includes inactive children, unlike Unity's GetComponentsInChildren with no argument,
            // which skips them.
            return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
        }

        public bool CompareTag(string tag) {
            return gameObject.tag == tag;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            Host.Step(this, routine);
            return new Coroutine();
        }

        public static void print(object message) {
            Debug.Log(message);
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        // Active in the hierarchy: neither it nor an object above it is inactive or ended.
        internal bool Live => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.Live);

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type) {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // Awake runs here even on an inactive object; Unity delays it until the object first
            // becomes active.
            Host.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method, private or not, on each script of this object that has it.
        public void SendMessage(string methodName, object value) {
            // Reaches the scripts of an inactive object and stays silent when none has the method;
            // Unity sends no message to inactive objects and by default logs an error when nothing
            // receives it.
            foreach (Component c in components.ToArray())
                Host.Call(c, methodName, value);
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string childName) {
            // Matches a direct child's name only; Unity's Find also takes a slash-separated path.
            return children.FirstOrDefault(t => t.gameObject.name == childName);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    // An axis-aligned box, kept as its corners.
    public struct Bounds {
        Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size) {
            min = center - size * 0.5f;
            max = center + size * 0.5f;
        }

        public Vector3 extents => (max - min) * 0.5f;

        public void Encapsulate(Bounds b) {
            min = new Vector3(Math.Min(min.x, b.min.x), Math.Min(min.y, b.min.y), Math.Min(min.z, b.min.z));
            max = new Vector3(Math.Max(max.x, b.max.x), Math.Max(max.y, b.max.y), Math.Max(max.z, b.max.z));
        }
    }

    public class Collider : Component { }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component {
        public RigidbodyConstraints constraints;
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string boolName, bool value) {
            bools[boolName] = value;
        }

        public bool GetBool(string boolName) {
            return bools.TryGetValue(boolName, out bool value) && value;
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Bounds bounds;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }
    public class AudioClip : Object { }
    public class AudioSource : Behaviour { }
    public class Sprite : Object { }

    public class Canvas : Behaviour {
        public int sortingOrder;
    }

    public class CanvasGroup : Component {
        public float alpha = 1;
    }

    public class Coroutine { }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Time {
        public static float timeScale = 1;
    }

    public static class Mathf {
        public static float Max(params float[] values) {
            return values.Max();
        }
    }

    public static class Application {
        public static void LoadLevel(string name) {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    // Held in memory for the run.
    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }

        public static void DeleteAll() {
            ints.Clear();
        }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    public class AddComponentMenuAttribute : Attribute {
        public AddComponentMenuAttribute(string menuName) { }
    }

    /// <summary>
    /// The frame loop that Unity runs itself and has no public call for. Each frame starts the
    /// scripts not yet started, updates the live ones, moves simulated time on by FrameTime scaled
    /// by Time.timeScale, then resumes the coroutines whose wait is over.
    /// </summary>
    public static class Host {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static double time;

        public static void Play(float seconds) {
            for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--) {
                foreach (MonoBehaviour script in objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray()) {
                    if (!script.enabled || !script.gameObject.Live)
                        continue;
                    if (!script.started) {
                        script.started = true;
                        Call(script, "Start");
                    }
                    Call(script, "Update");
                }
                time += FrameTime * Time.timeScale;
                // A coroutine ends with its object's scene or when the object goes inactive.
                foreach (var r in routines.ToArray()) {
                    if (!r.owner.gameObject.Live) {
                        routines.Remove(r);
                    } else if (r.wake <= time + 1e-4) {
                        routines.Remove(r);
                        Step(r.owner, r.routine);
                    }
                }
            }
        }

        // Runs the coroutine to its next yield and books its wake-up time.
        internal static void Step(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Call(object target, string method, params object[] args) {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static string activeScene = "";

        // Ends every object of the current scene; the host then builds the new scene's objects.
        public static void LoadScene(string sceneName) {
            // Ends the current scene's objects at once; Unity's LoadScene completes on the next
            // frame, so code after the call here already sees the old scene gone.
            foreach (GameObject g in Host.objects)
                Object.Destroy(g);
            Host.objects.Clear();
            activeScene = sceneName;
        }

        public static Scene GetActiveScene() {
            return new Scene { name = activeScene };
        }
    }
}

namespace UnityEngine.UI {
    public class Button : Behaviour { }

    public class Image : Behaviour {
        public Sprite sprite;
    }
}
