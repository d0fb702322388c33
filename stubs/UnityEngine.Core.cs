// Stand-in for the Unity engine's core, not the engine: objects, components, transforms and the host's
// side (Scene), which lays out a scene and steps its frames as the engine would. Only the members that
// the project's scripts, its tests and its example call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // True while the object exists, as the engine's objects test.
        public static implicit operator bool(Object obj) => obj != null && obj.exists;

        internal virtual bool exists => !destroyed;

        /// <summary>
        /// Only a GameObject can be passed here, and a component throws an InvalidCastException;
        /// Unity clones the component's whole object and returns the clone's component.
        /// </summary>
        public static Object Instantiate(Object original) => ((GameObject)original).copy();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = ((GameObject)original).copy();
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0f) => Scene.destroyAt(obj, Time.time + t);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Scene.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            attach(component);
            return component;
        }

        void attach(Component component)
        {
            component.gameObject = this;
            // A RectTransform takes the place of the plain Transform, as on a UI object.
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        // Calls the method, private ones too, on each component that has it.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= component.call(methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver");
            }
        }

        internal GameObject copy()
        {
            // Only this object's own components are cloned, shallowly, and its children are left
            // out; Unity's Instantiate clones the whole hierarchy and points references inside it
            // at the clones.
            GameObject clone = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            clone.transform.position = transform.position;
            clone.transform.rotation = transform.rotation;
            clone.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (!(component is Transform)) clone.attach(component.copy());
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        internal override bool exists => !destroyed && gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal bool call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        internal Component copy()
        {
            Component clone = (Component)MemberwiseClone();
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        // A child keeps its localPosition and follows its parent's position; rotation and scale are each
        // object's own.
        public Vector3 position
        {
            // Unity also applies the parent's rotation and scale to a child's position; here only
            // the parent's position is added.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // The local position is kept, so the world position shifts; Unity's parent setter
                // keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        internal IEnumerable<Transform> childList => children.ToArray();

        /// <summary>
        /// Only direct children match, by exact name; Unity's version also accepts a
        /// slash-separated path.
        /// </summary>
        public Transform FindChild(string name) => children.Find(child => child.gameObject.name == name);

        // Turns about the object's own axes.
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public class RectTransform : Transform { }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    // The host's side: the scene's objects, one frame step, and an empty scene.
    public static class Scene
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();

        internal static void destroyAt(Object obj, float time) => destroys.Add((obj, time));

        // Awake, then Start, once for each new component, then Update and LateUpdate on every component of
        // every active object; then the Destroys that are due.
        public static void Step(float deltaTime)
        {
            // Unity runs Awake as soon as a component is added to an active object. Here Awake
            // waits for the next step, and objects made during a step wait for the step after.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<Component> live = new List<Component>();
            foreach (GameObject go in objects.ToArray())
            {
                live.AddRange(go.components);
            }
            bool runs(Component c) => c && c.gameObject.activeInHierarchy;
            foreach (Component c in live) if (runs(c) && !c.awoken) { c.awoken = true; c.call("Awake"); }
            foreach (Component c in live) if (runs(c) && !c.started) { c.started = true; c.call("Start"); }
            foreach (Component c in live) if (runs(c)) c.call("Update");
            foreach (Component c in live) if (runs(c)) c.call("LateUpdate");
            Input.released = KeyCode.None;
            foreach (var due in destroys.FindAll(d => d.time <= Time.time))
            {
                destroys.Remove(due);
                destroy(due.obj);
            }
        }

        static void destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Transform child in go.transform.childList) destroy(child.gameObject);
            }
        }

        public static void Clear()
        {
            objects.Clear();
            destroys.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.released = KeyCode.None;
            Application.hasQuit = false;
        }
    }
}
