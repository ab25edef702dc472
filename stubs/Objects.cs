// Plain stand-in for Unity (UnityEngine): game objects and the components that the scripts in src/ use.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = original.transform.localScale;
            // Components are copied with MemberwiseClone, so arrays and object fields stay shared
            // with the original and children are not cloned. Unity's Instantiate copies serialized
            // fields and the whole hierarchy.
            foreach (Component component in original.components)
                if (!(component is Transform))
                    clone.Attach((Component)component.MemberwiseClone());
            Engine.Wake(clone);
            return clone;
        }

        public static void Destroy(GameObject obj)
        {
            if (obj != null && obj.inScene)
                Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, awake, inScene;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = AddComponent<Transform>();
            if (inScene)
                Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && inScene && Engine.loaded && !awake && activeInHierarchy)
                Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject obj in Engine.objects)
                if (obj.tag == tag && obj.activeInHierarchy)
                    return obj;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(obj => obj.tag == tag && obj.activeInHierarchy).ToArray();
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Only the active flags count here; Unity also requires the component's enabled flag,
        /// which this stub lacks.
        /// </summary>
        public bool isActiveAndEnabled { get { return gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(invoke => invoke.target == this && invoke.method == methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent;

        // A child moves with its parent.
        public Vector3 position
        {
            // Only the parent's position is added here, ignoring its rotation and scale, which
            // Unity applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            this.parent = parent;
            position = world;
        }

        // Moves along the object's own axes, turned by its z angle.
        public void Translate(float x, float y, float z)
        {
            float angle = rotation.z * Mathf.Deg2Rad;
            float cos = (float)System.Math.Cos(angle), sin = (float)System.Math.Sin(angle);
            position += new Vector3(x * cos - y * sin, x * sin + y * cos, z);
        }
    }

    public class Sprite : Object
    {
        // A named blank placeholder: the art is not here.
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f, drag;
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            // Velocity changes at once by force / mass × deltaTime; Unity's AddForce applies the
            // force in the next physics step.
            velocity += force / mass * Time.deltaTime;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        // No sound device here: playing is silent.
        public void Play() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject obj = GameObject.FindGameObjectWithTag("MainCamera");
                return obj == null ? null : obj.GetComponent<Camera>();
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return new Vector3(transform.position.x + (point.x - Screen.width / 2f) * UnitsPerPixel,
                               transform.position.y + (point.y - Screen.height / 2f) * UnitsPerPixel, transform.position.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            return new Vector3((point.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
                               (point.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f, point.z - transform.position.z);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : System.Attribute { }
}
