// Plain stand-in for UnityEngine's objects, components and transforms, written for this project.
// It is not Unity: it keeps only what the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        internal virtual bool dead => destroyed;
        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.dead, bn = b is null || b.dead;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && dead;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only prefabs registered with Player can be cloned; anything else throws, whereas Unity
        /// can instantiate any object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Player.Clone(original, go => { }) as T;
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Player.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; }) as T;
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Player.Clone(original, go => go.transform.SetParent(parent, false)) as T;
        public static void Destroy(Object obj) => Player.Destroy(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, selfActive = true;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            inScene = Player.Adopt(this);
            int rect = Array.IndexOf(types, typeof(RectTransform));
            transform = (Transform)AddComponent(rect >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in types)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Player.Activated(this, value);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Player.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => transform.GetComponent<T>();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool dead => destroyed || gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            foreach (Component c in gameObject.components)
                if (c is T t) return t;
            return default;
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }
        // The object itself first, then its children depth first; active objects only.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T x) found.Add(x);
            foreach (Transform child in t.children) Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get => _enabled; set => _enabled = value; }
        internal bool running => enabled && !dead && gameObject.inScene && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Player.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 euler;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            // Only position is kept; Unity's worldPositionStays also keeps the world rotation and
            // scale.
            if (worldPositionStays) position = pos;
        }

        // A child's position is its parent's position plus its localPosition, and likewise its angles.
        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity; angles are likewise added per
            // axis rather than composed as rotations.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        public Vector3 localEulerAngles
        {
            get => euler;
            set => euler = new Vector3(Mathf.Repeat(value.x, 360), Mathf.Repeat(value.y, 360), Mathf.Repeat(value.z, 360));
        }
        public Vector3 eulerAngles
        {
            get => parentT == null ? euler : parentT.eulerAngles + euler;
            set => localEulerAngles = parentT == null ? value : value - parentT.eulerAngles;
        }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }

        // y is the heading (0 faces +z), x the pitch.
        public Vector3 forward
        {
            get
            {
                Vector3 e = eulerAngles * Mathf.Deg2Rad;
                return new Vector3((float)(Math.Sin(e.y) * Math.Cos(e.x)), (float)-Math.Sin(e.x), (float)(Math.Cos(e.y) * Math.Cos(e.x)));
            }
            set => eulerAngles = Quaternion.LookRotation(value).eulerAngles;
        }
        public Vector3 right
        {
            // Built from the heading alone, so pitch and roll do not affect it, unlike Unity's
            // right.
            get { float y = eulerAngles.y * Mathf.Deg2Rad; return new Vector3((float)Math.Cos(y), 0, (float)-Math.Sin(y)); }
        }
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point)
        {
            if ((point - position).magnitude > 1e-6f) forward = point - position;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    // A box: center and size around the transform's position.
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Player.MainCamera();
        // The camera looks straight down: screen point (x, y) is the world point (x, z) offset by the camera.
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(new Vector3(transform.position.x + p.x, transform.position.y, transform.position.z + p.y), Vector3.down);
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;
        public bool IsName(string name) => state == name;
    }

    // A plain state machine: while a bool parameter is true the state carries its name, otherwise "Idle".
    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly List<string> on = new List<string>();
        AnimatorStateInfo info = new AnimatorStateInfo { state = "Idle" };

        public void SetBool(string name, bool value)
        {
            on.Remove(name);
            if (value) on.Add(name);
        }
        /// <summary>
        /// The layer argument is ignored; every layer reports the same state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => info;

        internal void Step(float dt)
        {
            string want = on.Count > 0 ? on[0] : "Idle";
            if (want != info.state) info = new AnimatorStateInfo { state = want };
            else info.normalizedTime += dt * speed;
        }
    }
}
