// Stand-in for the Unity engine (UnityEngine): objects, components and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // What the Unity player (the host program) sets and reads; not part of Unity's API.
    public static class EngineHost
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<Object> ToDestroy = new List<Object>();
        public static Action<GameObject> Activated = delegate { };
        public static Action<GameObject> Deactivated = delegate { };
        public static Action<MonoBehaviour, IEnumerator> CoroutineStarted = delegate { };
        public static Action<string> Log = delegate { };
    }

    public class Object
    {
        public string name = "";
        internal bool destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        /// <summary>
        /// Destroy only queues the object in EngineHost.ToDestroy, and it compares as null only
        /// once the host calls DestroyNow; Unity destroys it by itself after the current Update
        /// loop.
        /// </summary>
        public static void Destroy(Object o) { if (!IsNull(o)) EngineHost.ToDestroy.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.KeptOnLoad = true;
        }
        public static void DestroyNow(Object o)
        {
            o.destroyed = true;
            if (o is GameObject go)
            {
                EngineHost.Objects.Remove(go);
                foreach (var c in go.Components) c.destroyed = true;
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            }
        }
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly List<Component> Components = new List<Component>();
        public bool KeptOnLoad;
        bool active = true;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            var t = new Transform { gameObject = this, name = name };
            Components.Add(t);
            if (parent != null) { t.parent = parent.transform; parent.transform.children.Add(t); }
            EngineHost.Objects.Add(this);
        }

        public Transform transform => (Transform)Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) EngineHost.Activated(this);
            else if (was && !activeInHierarchy) EngineHost.Deactivated(this);
        }

        /// <summary>
        /// AddComponent only creates, attaches and lists the component here; Unity also calls Awake
        /// on a new MonoBehaviour at once when its object is active, while this stub leaves that to
        /// the host.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            Components.Add(c);
            return c;
        }
        public Component GetComponent(Type type) => Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public Component GetComponent(string type) => Components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Animation animation => GetComponent<Animation>();
        public GUITexture guiTexture => GetComponent<GUITexture>();

        // Only objects active in the hierarchy are found, as in Unity; "A/B/C" is a path from a root object.
        public static GameObject Find(string name)
        {
            if (!name.Contains('/'))
                return EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            var parts = name.Trim('/').Split('/');
            foreach (var root in EngineHost.Objects.Where(o => o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy))
            {
                Transform t = root.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Collider collider => gameObject.collider;
        public Renderer renderer => gameObject.renderer;
        public Animation animation => gameObject.animation;
        public GUITexture guiTexture => gameObject.guiTexture;
        public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Children follow their parent: world values are made from the local ones.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public sealed class Coroutine { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool Awoken, Started;
        /// <summary>
        /// The routine is only handed to the host's CoroutineStarted callback and an empty
        /// Coroutine comes back; Unity itself runs the routine up to its first yield before
        /// StartCoroutine returns.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineHost.CoroutineStarted(this, routine);
            return new Coroutine();
        }
    }
}
