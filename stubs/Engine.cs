// Stand-in for the Unity engine's object model and frame loop (namespace UnityEngine): scenes of
// GameObjects with components, Instantiate and Destroy, messages found by name, coroutines and
// scene loading. Not the engine: no physics, no rendering; only what the scripts in src/ use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // Only GameObjects can be destroyed here, because any other Object fails the cast.
            // Unity's Destroy also removes a single component or asset.
            Engine.destroys.Add(((GameObject)obj, t));
        }

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool self = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf => self;
        public bool active { get => self; set => self = value; }
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; unlike Unity, this sends no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => self = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive children too, unlike Unity's GetComponentInChildren without arguments,
        /// which returns components only from active objects.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            new[] { GetComponent<T>() }.Concat(transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()))
                .FirstOrDefault(c => c != null);

        public T GetComponentInParent<T>() =>
            GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.gameObject.GetComponentInParent<T>());

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void BroadcastMessage(string methodName)
        {
            Engine.Send(this, methodName);
            foreach (Transform child in transform.children.ToList()) child.gameObject.BroadcastMessage(methodName);
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                // Position is never derived from the parent here, so moving a parent leaves its
                // children where they are, unlike Unity.
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform { }
    public class Rigidbody : Component { public Vector3 velocity; }
    public class Collider : Component { }
    public class Renderer : Component { public Material material; }
    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class Texture2D : Object
    {
        public Texture2D(string name) => this.name = name;
    }

    /// <summary>
    /// Runs the loaded scene one frame at a time, as the engine's player loop does.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(GameObject obj, float t)> destroys = new List<(GameObject, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wait)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        internal static string pending;

        /// <summary>Registers the code that builds a scene, as the editor's scene files would.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>The active objects of the loaded scene.</summary>
        public static IEnumerable<GameObject> Live() => scene.Where(g => g.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>One frame: a pending scene load, Awake, Start, Update, coroutines, delayed destroys.</summary>
        public static void Frame()
        {
            if (pending != null)
            {
                string name = builders.Keys.First(k => string.Equals(k, pending, StringComparison.OrdinalIgnoreCase));
                pending = null;
                scene.Clear();
                destroys.Clear();
                routines.Clear();
                builders[name]();
                Application.loadedLevelName = name;
            }
            bool changed = true;
            while (changed)
            {
                changed = false;
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
                {
                    b.awoken = changed = true;
                    Call(b, "Awake");
                }
                foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started))
                {
                    b.started = changed = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started)) Call(b, "Update");

            foreach (var r in routines.ToList())
            {
                routines.Remove(r);
                float wait = r.wait - Time.deltaTime;
                // A coroutine stops here only when its object is destroyed, whereas Unity also
                // stops coroutines when their object is deactivated.
                if (!scene.Contains(r.owner.gameObject)) continue;
                if (wait > 0.0001f) routines.Add((r.owner, r.routine, wait));
                else Step(r.owner, r.routine);
            }
            foreach (var d in destroys.ToList())
            {
                destroys.Remove(d);
                if (d.t - Time.deltaTime > 0.0001f) destroys.Add((d.obj, d.t - Time.deltaTime));
                else Remove(d.obj);
            }
        }

        /// <summary>Calls OnGUI on every enabled behaviour of the scene.</summary>
        public static void Gui()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled)) Call(b, "OnGUI");
        }

        /// <summary>Calls a message by name on each component of the object that has it.</summary>
        public static void Send(GameObject target, string method, params object[] args)
        {
            foreach (Component c in target.components.ToList()) Call(c, method, args);
        }

        static void Call(Component c, string method, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                m.Invoke(c, ps.Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray());
            }
            catch (Exception e)
            {
                Console.Error.WriteLine((e as TargetInvocationException)?.InnerException ?? e);
            }
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext()) routines.Add((owner, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }

        static void Remove(GameObject obj)
        {
            obj.transform.parent = null;
            foreach (GameObject g in scene.Where(g => g.transform.root == obj.transform).ToList()) scene.Remove(g);
        }

        /// <summary>Copies an object with its children and its components' public fields.</summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component added = (Component)Activator.CreateInstance(c.GetType());
                // Public fields are copied as they are, so a reference into the copied hierarchy
                // still points at the original and a List is shared. Unity's Instantiate instead
                // points such references at the copies and copies serialized lists.
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(added, f.GetValue(c));
                added.gameObject = copy;
                copy.components.Add(added);
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }
}
