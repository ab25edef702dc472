// Plain stand-in for Unity (UnityEngine): the engine's frame loop, its 2D physics, and the services that src/ calls
// (time, log, input, screen, application folder, JSON). Engine is the host's side: the start builds the scene, then loads and runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoke { public MonoBehaviour target; public string method; public double due; public float rate; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public double resume; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> overlaps = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        internal static double time;
        internal static bool loaded;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        // A new empty scene: what a previous scene left in the engine is gone.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            routines.Clear();
            overlaps.Clear();
            time = 0;
            loaded = false;
            Input.mouseButtonHeld = false;
            EventSystems.EventSystem.current.currentSelectedGameObject = null;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
            Purchasing.IAPButton.Paid = false;
        }

        // An object that is not in the scene: found by no tag, never run, copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static GameObject Find(string name)
        {
            return objects.Find(obj => obj.name == name);
        }

        // Loading the scene wakes each active object in creation order.
        public static void Load()
        {
            loaded = true;
            foreach (GameObject obj in objects.ToArray())
                if (obj.activeInHierarchy && !obj.awake)
                    Wake(obj);
        }

        internal static void Wake(GameObject obj)
        {
            obj.awake = true;
            Send(obj, "Awake");
        }

        public static void Frame()
        {
            foreach (GameObject obj in Running())
                foreach (Component component in obj.components.ToArray())
                    if (component is MonoBehaviour behaviour && !behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
            // FixedUpdate runs exactly once a frame here, before physics, whereas Unity may run it
            // zero or several times a frame.
            SendAll("FixedUpdate");
            Physics();
            SendAll("Update");
            SendAll("LateUpdate");
            foreach (Invoke invoke in invokes.ToArray())
                if (invokes.Contains(invoke) && time + 1e-6 >= invoke.due)
                {
                    invoke.due += invoke.rate;
                    if (invoke.target.gameObject.activeInHierarchy)
                        Call(invoke.target, invoke.method);
                }
            foreach (Routine routine in routines.ToArray())
                if (time + 1e-6 >= routine.resume)
                {
                    routines.Remove(routine);
                    Resume(routine.owner, routine.routine);
                }
            foreach (GameObject obj in destroyed)
            {
                objects.Remove(obj);
                obj.inScene = false;
                invokes.RemoveAll(invoke => invoke.target.gameObject == obj);
                routines.RemoveAll(routine => routine.owner.gameObject == obj);
            }
            destroyed.Clear();
            time += Time.deltaTime;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yield other than WaitForSeconds, such as a nested coroutine, waits just one
                // frame here; Unity would wait until that coroutine ends.
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add(new Routine { owner = owner, routine = routine, resume = time + (wait == null ? Time.deltaTime : wait.seconds) });
            }
        }

        static List<GameObject> Running()
        {
            return objects.FindAll(obj => obj.activeInHierarchy && !destroyed.Contains(obj));
        }

        // Bodies move by their velocity, slowed by their drag; circles that begin to overlap are told so, both of them.
        static void Physics()
        {
            List<CircleCollider2D> colliders = new List<CircleCollider2D>();
            foreach (GameObject obj in Running())
            {
                Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    body.velocity = body.velocity * (1f / (1f + Time.deltaTime * body.drag));
                    obj.transform.position += new Vector3(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0f);
                }
                CircleCollider2D circle = obj.GetComponent<CircleCollider2D>();
                if (circle != null)
                    colliders.Add(circle);
            }
            HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
                    // Any two overlapping circles are reported here, with or without a Rigidbody2D
                    // or isTrigger, which Unity needs on at least one of the pair; and parting
                    // sends no OnTriggerExit2D.
                    if (Math.Sqrt(dx * dx + dy * dy) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (!overlaps.Contains((a, b)) && !destroyed.Contains(a.gameObject) && !destroyed.Contains(b.gameObject))
                    {
                        Send(a.gameObject, "OnTriggerEnter2D", b);
                        Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            overlaps = now;
        }

        static void SendAll(string message)
        {
            foreach (GameObject obj in Running())
                Send(obj, message);
        }

        // Messages are found by name, private ones included.
        static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (Component component in obj.components.ToArray())
                if (component is MonoBehaviour behaviour)
                    Call(behaviour, message, args);
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // An exception in a message leaves Frame here and stops the rest of it; Unity logs
                // such an exception and goes on.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        // One fixed step a frame.
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        // The player log, kept off the screen.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Input
    {
        // Set by the host: a finger held on the screen, and where, in pixels.
        public static bool mouseButtonHeld;
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button)
        {
            // Only button 0 is ever held in this stub; Unity also reports the other buttons.
            return button == 0 && mouseButtonHeld;
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LightDark");

        /// <summary>
        /// Unity's property is read-only; here it can be set, and reading it creates the folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        // No browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open " + url);
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // Public properties are written here too, which Unity's JsonUtility leaves out.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }
}
