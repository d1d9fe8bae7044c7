// Plain stand-in for the Unity player loop, written for this project. It is not Unity: the host
// registers prefabs and scenes as builders, loads a scene, and advances time in frames of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Errors = new List<string>();
        public static int FrameCount { get; private set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<GameObject, Func<GameObject>> builderOf = new Dictionary<GameObject, Func<GameObject>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static bool buildingPrefab;
        static string sceneRequest;
        static float fixedTime;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
            public bool done;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabBuilders[path] = build;
        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static string CurrentScene { get; private set; }

        // Drops the scene without messages, and forgets the time scale, input and errors; registrations stay.
        public static void Reset()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); behaviours.Clear(); pending.Clear(); doomed.Clear(); routines.Clear();
            DG.Tweening.DOTween.active.Clear();
            Errors.Clear();
            sceneRequest = CurrentScene = null;
            Time.timeScale = 1;
            Input.EndFrame();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            objects.Clear(); behaviours.Clear(); routines.Clear();
            foreach (GameObject go in doomed.ToList()) Kill(go);
            doomed.Clear();
            CurrentScene = name;
            Build(() => scenes[name]());
        }

        public static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.dead);
        public static IEnumerable<T> Scene<T>() =>
            objects.Where(o => !o.dead && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static Camera MainCamera() => Scene<Camera>().FirstOrDefault(c => c.enabled);

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject p)) return p;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            buildingPrefab = true;
            try { p = build(); }
            finally { buildingPrefab = false; }
            builderOf[p] = build;
            return prefabs[path] = p;
        }

        internal static Object Clone(Object original, Action<GameObject> place)
        {
            GameObject source = original as GameObject;
            if (source == null || !builderOf.TryGetValue(source, out Func<GameObject> build))
                throw new ArgumentException("Only registered prefabs can be instantiated");
            GameObject copy = null;
            Build(() =>
            {
                copy = build();
                copy.name = source.name + "(Clone)";
                place(copy);
            });
            return copy;
        }

        // Awake and OnEnable wait until the whole build is done, as after Unity's deserialization.
        static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            MonoBehaviour[] woken = pending.ToArray();
            pending.Clear();
            foreach (MonoBehaviour b in woken)
                if (!b.dead && !b.awoken && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static bool Adopt(GameObject go)
        {
            if (buildingPrefab) return false;
            objects.Add(go);
            return true;
        }

        internal static void Added(Component c)
        {
            if (!c.gameObject.inScene || !(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            if (building > 0) pending.Add(b);
            else if (b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled) Send(b, "OnEnable");
        }

        internal static void Activated(GameObject go, bool active)
        {
            if (!go.inScene || building > 0) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !b.awoken) Wake(b);
                else if (b.awoken && b.enabled) Send(b, active ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.selfActive) Activated(child.gameObject, active);
        }

        // Messages are found by name whatever their access, as Unity does.
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m == null) return;
            try
            {
                object r = m.Invoke(b, null);
                if (r is IEnumerator e) StartCoroutine(b, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body, frame = FrameCount };
            Step(r);
            if (!r.done) routines.Add(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            try
            {
                r.done = !r.body.MoveNext();
                // Only WaitForSeconds delays; any other yielded value, including a nested
                // IEnumerator or Coroutine, waits one frame, whereas Unity runs a yielded routine
                // to its end before resuming.
                r.wait = r.done ? 0 : (r.body.Current as WaitForSeconds)?.seconds ?? 0;
            }
            catch (Exception e) { r.done = true; Debug.LogException(e); }
        }

        internal static void Destroy(Object obj)
        {
            // Destroying a component destroys its whole GameObject here; Unity removes only that
            // component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null && !doomed.Contains(go)) doomed.Add(go);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
            go.destroyed = true;
            // Only OnDestroy is sent; Unity sends OnDisable first to enabled behaviours of an
            // active object.
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
                if (b.awoken && go.inScene) Send(b, "OnDestroy");
            go.transform.SetParent(null, false);
        }

        internal static void RequestScene(string name) => sceneRequest = name;

        public static void Advance(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        // One frame: Start, the host's UI events and OnMouseDown, FixedUpdate steps, Update, coroutines,
        // animators and tweens, then the deferred destroys and a requested scene load, then the frame's
        // input is cleared.
        public static void Frame(Action uiEvents = null)
        {
            FrameCount++;
            float dt = FrameTime * Time.timeScale;
            Time.deltaTime = dt;

            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.running && b.awoken && !b.started) { b.started = true; Send(b, "Start"); }

            if (uiEvents != null)
            {
                try { uiEvents(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
                foreach (MonoBehaviour b in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (b.running) Send(b, "OnMouseDown");

            for (fixedTime += dt; fixedTime >= FrameTime - 1e-5f; fixedTime -= FrameTime)
            {
                Time.deltaTime = FrameTime;
                Each("FixedUpdate");
                Time.deltaTime = dt;
            }

            Each("Update");

            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.dead) r.done = true;
                // A coroutine whose owner is inactive or disabled only pauses here; Unity keeps it
                // running when just enabled is false and stops it for good when the GameObject is
                // deactivated.
                if (r.done || r.frame == FrameCount || !r.owner.running) continue;
                r.wait -= dt;
                if (r.wait <= 1e-5f) Step(r);
            }
            routines.RemoveAll(r => r.done);

            foreach (Animator a in Scene<Animator>()) if (a.enabled) a.Step(dt);
            DG.Tweening.DOTween.Update(dt);

            while (doomed.Count > 0)
            {
                GameObject[] now = doomed.ToArray();
                doomed.Clear();
                foreach (GameObject go in now) Kill(go);
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.dead);
            if (sceneRequest != null)
            {
                string name = sceneRequest;
                sceneRequest = null;
                LoadScene(name);
            }
            Input.EndFrame();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.running && b.started) Send(b, message);
        }
    }
}
