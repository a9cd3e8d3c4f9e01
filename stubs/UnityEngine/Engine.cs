// Stand-in for the game engine's core (UnityEngine), which is not here: objects, components, the
// frame loop, scenes built by the host, messages found by name, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        internal virtual bool Gone => destroyed;
        public static implicit operator bool(Object o) => !(o is null) && !o.Gone;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = EngineLoop.Copy(original, parent, original.name + "(Clone)");
            EngineLoop.Wake(copy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = EngineLoop.Copy(original, null, original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineLoop.Wake(copy);
            return copy;
        }

        /// <summary>Destroys a GameObject at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued for destruction; destroying a component does nothing in
            // this stub, unlike Unity, which removes that component.
            if (obj is GameObject g && g) EngineLoop.doomed.Add(g);
        }

        public static Object FindObjectOfType(Type type) =>
            EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && !prefab && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) EngineLoop.Activation(this, true, true);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var before = Tree().Select(g => (g, g.activeInHierarchy)).ToList();
            activeSelf = value;
            foreach (var (g, was) in before)
                if (g.activeInHierarchy != was) EngineLoop.Activation(g, !was, false);
        }

        public static GameObject Find(string name) =>
            EngineLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>
        /// Position, scale and rotation are stored per object and never combined with the parent's,
        /// so moving a parent leaves its children in place, unlike Unity, where children follow
        /// their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Here this is the same field as rotation; in Unity it is relative to the parent.
        /// </summary>
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parentTransform is null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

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
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: changing it sends neither OnEnable nor OnDisable, as Unity
        /// does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) =>
            EngineLoop.invokes.Add((this, methodName, EngineLoop.clock + time));

        public void CancelInvoke(string methodName) =>
            EngineLoop.invokes.RemoveAll(c => ReferenceEquals(c.owner, this) && c.name == methodName);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)EngineLoop.Message(GetType(), methodName).Invoke(this, null));

        public void StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + gameObject.name + " is inactive");
                return;
            }
            var coroutine = new EngineLoop.Routine { owner = this, body = routine };
            EngineLoop.routines.Add(coroutine);
            EngineLoop.Step(coroutine);
        }

        public void StopAllCoroutines() => EngineLoop.routines.RemoveAll(r => ReferenceEquals(r.owner, this));
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>
    /// The host's side of the engine: it registers scene builders, makes prefabs and runs frames of
    /// 0.02 s. Time waited on (Invoke, WaitForSeconds, tweens) is scaled by Time.timeScale.
    /// </summary>
    public static class EngineLoop
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object waitingFor;
            public double due;
            public int frame;
        }

        const double Slack = 1e-6;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string name, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static double clock;
        internal static event Action Tweens;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static bool building, inFrame;
        static int frame;

        public static string SceneName { get; private set; }
        public static IEnumerable<GameObject> SceneObjects => objects;

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Takes an object and its children out of the scene: never woken, ticked or found.</summary>
        public static void MakePrefab(GameObject original)
        {
            foreach (var g in original.Tree())
            {
                g.prefab = true;
                objects.Remove(g);
            }
        }

        /// <summary>A method of a behaviour by name, private ones and those of base classes included.</summary>
        public static MethodInfo Message(Type type, string name, int parameterCount = 0)
        {
            if (messages.TryGetValue((type, name, parameterCount), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            return messages[(type, name, parameterCount)] = found;
        }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("No scene named " + name + " is registered");
            pendingScene = name;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.fixedDeltaTime); n > 0; n--) Frame();
        }

        static void Frame()
        {
            frame++;
            inFrame = true;
            if (pendingScene != null) Load();
            foreach (var b in Live())
                if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in Live())
                if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            Tweens?.Invoke();
            clock += Time.deltaTime;
            foreach (var call in invokes.Where(c => c.due <= clock + Slack).OrderBy(c => c.due).ToList())
                if (invokes.Remove(call) && call.owner) Send(call.owner, call.name);
            foreach (var r in routines.Where(r => r.waitingFor is WaitForSeconds ? r.due <= clock + Slack : r.waitingFor == null && r.frame < frame).ToList())
                if (routines.Contains(r)) Step(r);
            foreach (var r in routines.Where(r => r.waitingFor is WaitForEndOfFrame && r.frame <= frame).ToList())
                if (routines.Contains(r)) Step(r);
            for (; doomed.Count > 0; doomed.RemoveAt(0)) Kill(doomed[0]);
            inFrame = false;
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Load()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Kill(g);
            SceneName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) Activation(g, true, true);
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    routines.Remove(r);
                    return;
                }
            }
            catch (Exception e)
            {
                routines.Remove(r);
                Report(e);
                return;
            }
            r.waitingFor = r.body.Current;
            r.frame = r.waitingFor is WaitForEndOfFrame && !inFrame ? frame + 1 : frame;
            if (r.waitingFor is WaitForSeconds wait) r.due = clock + wait.seconds;
        }

        /// <summary>Awake (first time only) and OnEnable, or OnDisable and the end of its coroutines.</summary>
        internal static void Activation(GameObject g, bool on, bool onlyNew)
        {
            if (building) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (on && !(onlyNew && b.awoken))
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled) Send(b, "OnEnable");
                }
                else if (!on)
                {
                    if (b.enabled) Send(b, "OnDisable");
                    routines.RemoveAll(r => ReferenceEquals(r.owner, b));
                }
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent, string name)
        {
            var copy = new GameObject(name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            if (!original.activeSelf) copy.SetActive(false);
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                // A shallow copy: fields that point at objects of the original still point there,
                // unlike Unity, which points references inside the copied hierarchy at the copies.
                var clone = c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
            }
            foreach (var child in original.transform.children.ToList()) Copy(child.gameObject, copy.transform, child.gameObject.name);
            return copy;
        }

        internal static void Wake(GameObject g)
        {
            foreach (var x in g.Tree().ToList())
                if (x.activeInHierarchy) Activation(x, true, true);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            var tree = g.Tree().ToList();
            // Only OnDisable is sent before removal; OnDestroy is never sent in this stub, unlike
            // Unity.
            foreach (var x in tree)
                if (x.activeInHierarchy) Activation(x, false, false);
            g.transform.parent = null;
            foreach (var x in tree)
            {
                x.destroyed = true;
                objects.Remove(x);
            }
            invokes.RemoveAll(c => !c.owner);
            routines.RemoveAll(r => !r.owner);
        }

        static void Send(MonoBehaviour b, string name)
        {
            try { Message(b.GetType(), name)?.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        public static void Report(Exception e) => Console.WriteLine(e);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists here, and the mode argument is ignored; Unity also has Additive.
    /// </summary>
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>The scene is loaded at the next frame.</summary>
        public static void LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            UnityEngine.EngineLoop.LoadScene(sceneName);
    }
}
