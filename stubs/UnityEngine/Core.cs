// Stands in for the Unity engine, which can't be had here: objects, components, transforms, the script
// lifecycle and scenes, written from what src/ calls. EngineHost is the host's handle on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// This stub removes only GameObjects, and at once, ignoring any other object. Unity's
        /// Destroy also removes components, and it waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g && !g.destroyed) g.Remove();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // A component passed here casts to null and throws. Unity instead clones the
            // component's whole object and returns the copy's matching component.
            var copy = (original as GameObject).Copy(null);
            copy.name += "(Clone)";
            if (copy.activeInHierarchy) copy.Notify(true);
            return copy as T;
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> comps = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            all.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Notify(!was);
        }

        // Awake on a script's first activation, then OnEnable; OnDisable when it goes inactive.
        internal void Notify(bool on)
        {
            foreach (var b in comps.OfType<MonoBehaviour>().ToList()) Turn(b, on);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.active) child.gameObject.Notify(on);
        }

        static void Turn(MonoBehaviour b, bool on)
        {
            if (on && !b.awoken) { b.awoken = true; EngineHost.Send(b, "Awake"); }
            if (b.enabled) EngineHost.Send(b, on ? "OnEnable" : "OnDisable");
        }

        // The components of every active object.
        internal static List<T> Active<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToList();

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) Turn(b, true);
            return c;
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        internal void Remove()
        {
            if (activeInHierarchy) Notify(false);
            transform.parent?.children.Remove(transform);
            Kill();
        }

        void Kill()
        {
            destroyed = true;
            all.Remove(this);
            foreach (var child in transform.children) child.gameObject.Kill();
        }

        internal GameObject Copy(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.Attach(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in comps.Skip(1))
            {
                var k = c.CopyTo(copy);
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.comps.Add(k);
            }
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject g)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = g;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        // Keeps the world position, as the engine does.
        public void SetParent(Transform value)
        {
            var world = position;
            Attach(value);
            position = world;
        }

        internal void Attach(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            parentTransform?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // This stub only adds positions up the chain of parents. Unity's world position also
            // applies each parent's rotation and scale.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 up
        {
            get
            {
                double a = localRotation.z * Math.PI / 180;
                return new Vector3((float)-Math.Sin(a), (float)Math.Cos(a), 0);
            }
        }
    }

    // The host's handle: scenes by build index, frames and the next frame's input.
    public static class EngineHost
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int? pending;

        public static void Register(int index, Action build) => scenes[index] = build;

        // Destroys every object not kept by DontDestroyOnLoad, then builds the scene.
        public static void Load(int index)
        {
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
                if (!g.destroyed) g.Remove();
            Application.loadedLevel = index;
            if (scenes.TryGetValue(index, out var build)) build();
            else Debug.Log("Scene " + index + " is not in the build: it loads empty");
        }

        internal static void Request(int index) => pending = index;

        // Began: the pointer goes down; Moved: it stays down; Ended: it comes up; Canceled: it is up.
        public static void SetInput(TouchPhase pointer, Vector3 at, bool escapeDown = false, bool escapeUp = false)
        {
            Input.mousePosition = at;
            Input.down = pointer == TouchPhase.Began;
            Input.held = pointer == TouchPhase.Moved;
            Input.up = pointer == TouchPhase.Ended;
            Input.escapeDown = escapeDown;
            Input.escapeUp = escapeUp;
        }

        public static void Frame()
        {
            var live = GameObject.Active<MonoBehaviour>();
            foreach (var b in live)
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in live)
                if (Live(b)) Send(b, "Update");
            if (Input.down)
                foreach (var c in GameObject.Active<Collider2D>())
                    if (c.OverlapPoint(Input.mousePosition)) SendAll(c.gameObject, "OnMouseDown");
            Physics2D.Step();
            SetInput(TouchPhase.Canceled, Input.mousePosition);
            if (pending is int index)
            {
                pending = null;
                Load(index);
            }
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        internal static void SendAll(GameObject g, string method, params object[] args)
        {
            foreach (var b in g.comps.OfType<MonoBehaviour>().ToList()) Send(b, method, args);
        }

        // Calls a script's message method, public or private, as the engine does; an exception is logged.
        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(b, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }
}
