// Stand-in for the Unity engine's scene objects and frame, which these machines lack: objects,
// components, copies of prefabs, timed removal, the frame that calls the scripts by name and the
// trigger contacts that the host reports. It draws nothing and runs no physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject can be copied here; any other type fails the cast. Unity also accepts
        /// a component, copying its whole object and returning the copy's component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Copy((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Copy((GameObject)(Object)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>
        /// Only a GameObject can be destroyed here, after a delay that Frame counts down. Unity can
        /// also remove a single component this way.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.doomed[(GameObject)obj] = t;
        }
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
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Here a tag that no object uses just gives an empty array. Unity throws for a tag not
        /// defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        [NonSerialized] internal bool started;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        // Plain world values: a child does not move with its parent.
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This starts at 0 here, whereas a new Unity camera starts at 5.
        /// </summary>
        public float orthographicSize;
    }

    public class SpriteRenderer : Component
    {
        public Color32 color;
    }

    public class Collider2D : Behaviour { }

    /// <summary>
    /// The engine's side, which the host drives: the scene's objects, the frame and the contacts.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> Objects => objects;

        // A new scene: no objects, normal time, no keys held, no social platform.
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.axes.Clear();
            Social.Active = null;
        }

        /// <summary>
        /// Only Start, Update and LateUpdate are called here. Awake, OnEnable and FixedUpdate,
        /// which Unity also calls, never run.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Each("Start");
            Each("Update");
            Each("LateUpdate");
            foreach (GameObject obj in doomed.Keys.ToList())
            {
                doomed[obj] -= Time.deltaTime;
                if (doomed[obj] <= 0)
                {
                    doomed.Remove(obj);
                    Remove(obj.transform);
                }
            }
        }

        // The physics reports that a and b touched: each one's scripts hear of the other's collider.
        public static void Touch(GameObject a, GameObject b)
        {
            Trigger(a, b);
            Trigger(b, a);
        }

        static void Trigger(GameObject obj, GameObject other)
        {
            Collider2D collider = other.GetComponent<Collider2D>();
            if (collider == null)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, "OnTriggerEnter2D", collider);
            }
        }

        // Start once before the first Update, then Update and LateUpdate, for each enabled script of
        // an object active in the hierarchy at the moment of the call.
        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.started != (message == "Start"))
                {
                    behaviour.started = true;
                    Call(behaviour, message);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static void Remove(Transform transform)
        {
            transform.gameObject.destroyed = true;
            objects.Remove(transform.gameObject);
            foreach (Transform child in transform.children)
            {
                Remove(child);
            }
        }

        // A copy of the whole object: its children, its components and their fields. A field that
        // points into the original points into the copy; the copy has no parent.
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        // The fields that the engine keeps: the scripts' public ones and its own components' data.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((field.IsPublic || type.Assembly == typeof(Engine).Assembly) && !field.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        object value = field.GetValue(from);
                        field.SetValue(to, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                    }
                }
            }
        }
    }
}
