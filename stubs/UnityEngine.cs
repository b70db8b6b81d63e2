// Plain stand-in for the Unity engine's object model, written for this project: not Unity's code.
// Objects live in the loaded scene; Engine.Frame is the engine's own per-frame work, called by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Clone(original, null);
            Transform t = ObjectOf(clone).transform;
            t.position = position;
            t.eulerAngles = rotation.eulerAngles;
            return clone;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent);

        static GameObject ObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        /// <summary>Copies the original's object with its children and components; references that lead
        /// inside the original are pointed at the copy's own parts.</summary>
        static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = ObjectOf(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
                        else if (value is Object[] items && items.Any(i => i is not null && map.ContainsKey(i)))
                        {
                            var copied = (Object[])items.Clone();
                            for (int i = 0; i < copied.Length; i++)
                                if (copied[i] is not null && map.TryGetValue(copied[i], out Object m)) copied[i] = m;
                            f.SetValue(c, copied);
                        }
                    }
                }
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.Attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => c is not Transform))
                map[c] = copy.Add(c.Copy());
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Ends the object and its children at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored in this stub, unlike Unity, which removes that
            // component; only a GameObject is queued.
            if (obj is GameObject go && !go.destroyed) Engine.toDestroy.Add(go);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            scene.Add(this);
        }

        internal T Add<T>(T component) where T : Component
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value) => active = value;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component, new() => Add(new T());

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(b, methodName, value);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        internal override Component Copy()
        {
            var copy = (Behaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Position is carried from the parent; rotation and scale are the object's own.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 angles;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Only the parent's position is added in this stub, unlike Unity, where the parent's
            // rotation and scale also turn and scale the child's position.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float degrees) => ((degrees % 360) + 360) % 360;

        public Quaternion rotation { get => new Quaternion { eulerAngles = angles }; set => eulerAngles = value.eulerAngles; }

        public Vector3 right
        {
            get
            {
                double radians = angles.z * Math.PI / 180;
                return new Vector3((float)Math.Cos(radians), (float)Math.Sin(radians), 0);
            }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            Vector3 r = right;
            localPosition += new Vector3(translation.x * r.x - translation.y * r.y, translation.x * r.y + translation.y * r.x, translation.z);
        }
    }

    /// <summary>The engine's part: the host calls Frame once for each frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The objects of the loaded scene, for the host.</summary>
        public static IReadOnlyList<GameObject> Objects => GameObject.scene;

        /// <summary>Calls a message by name, private or public, as Unity does; a script's exception is logged.
        /// The host presses buttons through it too.</summary>
        public static void Send(MonoBehaviour target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
                messages[key] = method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A message that no method answers is dropped silently in this stub, unlike Unity's
            // SendMessage, which by default logs an error when nothing receives it.
            if (method is null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
            objects.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

        static void Run(GameObject[] objects, string message)
        {
            foreach (MonoBehaviour b in Behaviours(objects))
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            GameObject[] objects = GameObject.scene.ToArray();
            // Awake and Start wait for the next Frame in this stub, unlike Unity, which calls
            // Awake as soon as an active object or component is created.
            MonoBehaviour[] fresh = Behaviours(objects).Where(b => !b.started && b.gameObject.activeInHierarchy).ToArray();
            foreach (MonoBehaviour b in fresh)
            {
                b.started = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in fresh) Send(b, "Start");
            // FixedUpdate runs exactly once a frame in this stub, unlike Unity, which runs it at
            // its fixed timestep, zero or more times a frame.
            Run(objects, "FixedUpdate");
            Run(objects, "Update");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (GameObject go in toDestroy.ToArray()) End(go);
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in GameObject.scene.ToArray()) End(go);
                SceneManagement.SceneManager.Build(name);
            }
            Input.ClearButtons();
        }

        static void End(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToArray()) End(child.gameObject);
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.started).ToArray())
                Send(b, "OnDestroy");
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.Attach(null);
            GameObject.scene.Remove(go);
        }
    }
}
