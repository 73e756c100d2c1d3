// Stand-in for UnityEngine.dll: objects, components, the lifecycle, coroutines and the frame loop,
// as far as the game and the start call them. Engine is the host's side: frames, input and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the UnityEngine calls the game makes. Its == treats a destroyed object as null,
    /// GameObjects hold components and a Transform tree, and Engine plays the host. Engine.Frame
    /// sets input and time, then calls Start and Update on running behaviours. It then resumes due
    /// coroutines, applies queued destroys and finally loads any requested level.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here: a component passed in throws
            // InvalidCastException, while Unity's Instantiate copies the component's GameObject
            // and returns the copied component.
            GameObject clone = ((GameObject)original).Clone(new Dictionary<Object, Object>(), null);
            clone.name += "(Clone)";
            clone.activeSelf = true;
            Engine.Awaken(clone);
            return clone;
        }

        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((obj, Time.time + t));
        /// <summary>
        /// A component passed here throws on the cast, while Unity accepts one and keeps its
        /// GameObject across loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).keep = true;
        public static Object FindObjectOfType(Type type) =>
            Engine.Live(false).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        internal virtual void DestroyNow() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keep;
        public bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // No OnDisable or OnEnable is sent on either change, unlike Unity.
            if (was && !value)
            {
                MonoBehaviour[] stopped = GetComponentsInChildren<MonoBehaviour>(true);
                Engine.routines.RemoveAll(r => stopped.Contains(r.owner));
            }
            if (!was && value)
                Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not run here even on an active object, unlike Unity's AddComponent, which
            // runs it at once.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
                return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no behaviour handles is dropped silently here, where Unity's default
            // options log an error.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                Engine.Call(b, methodName, value);
        }

        internal GameObject Clone(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject g = new GameObject(name) { activeSelf = activeSelf, tag = tag };
            g.transform.Reparent(parent);
            map[this] = g;
            map[transform] = g.transform;
            foreach (Component c in components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(map, g.transform);
            if (parent == null)
                foreach (var pair in map.Where(p => p.Key is Component))
                    Engine.CopyFields((Component)pair.Key, (Component)pair.Value, map);
            return g;
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyNow();
            foreach (Component c in components)
                c.destroyed = true;
            transform.Reparent(null);
            Engine.roots.Remove(this);
            destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Collider2D collider2D => GetComponent<Collider2D>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        internal override void DestroyNow()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, routine = routine });
        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.routine == routine);
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            // Rotation plays no part in position here, unlike Unity, where the parent's rotation
            // turns the local offset.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale);
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            Reparent(p);
            position = world;
            if (gameObject.activeInHierarchy)
                Engine.Awaken(gameObject);
        }

        internal void Reparent(Transform p)
        {
            if (parent != null)
                parent.children.Remove(this);
            Engine.roots.Remove(gameObject);
            parent = p;
            if (p != null)
                p.children.Add(this);
            else
                Engine.roots.Add(gameObject);
        }

        public void Translate(Vector3 v) => position += v;
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    /// <summary>
    /// Derived from Component rather than from Transform as in Unity, so an object's transform is
    /// never a RectTransform here.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's side of the engine: the scene's roots, frames, input and scene loading.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float until;
            public int frame;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;
        static double clock;
        static int levelToLoad = -1;

        /// <summary>Builds scene n, whose objects then awake; set by the start, called for Application.LoadLevel.</summary>
        public static Action<int> SceneLoader;
        public static IReadOnlyList<GameObject> Roots => roots;

        /// <summary>Every object of the scene, or only those active in the hierarchy.</summary>
        public static IEnumerable<GameObject> Live(bool includeInactive) =>
            roots.ToList().SelectMany(g => g.GetComponentsInChildren<Transform>(includeInactive)).Select(t => t.gameObject);

        public static void LoadLevel(int level)
        {
            foreach (GameObject g in roots.Where(g => !g.keep).ToList())
                g.DestroyNow();
            SceneLoader(level);
            foreach (GameObject g in roots.ToList())
                Awaken(g);
        }

        /// <summary>One frame of dt seconds with the pointer pressed or released, or a key down, in it.</summary>
        public static void Frame(float dt, bool mouseDown = false, bool mouseUp = false, KeyCode key = KeyCode.None)
        {
            Input.mouseDown = mouseDown;
            Input.mouseUp = mouseUp;
            Input.key = key;
            frameCount++;
            clock += dt;
            Time.time = (float)clock;
            Time.deltaTime = dt;
            List<MonoBehaviour> all = Live(false).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in all.Where(b => !b.started && Running(b)))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (MonoBehaviour b in all.Where(b => b.started && Running(b)))
                Call(b, "Update", null);
            foreach (Routine r in routines.ToList())
                if (r.frame < frameCount && Time.time >= r.until - 0.0001f && routines.Remove(r))
                    Resume(r);
            foreach (var d in destroys.Where(d => d.at <= Time.time + 0.0001f).ToList())
            {
                destroys.Remove(d);
                if (d.obj)
                    d.obj.DestroyNow();
            }
            int level = levelToLoad;
            levelToLoad = -1;
            if (level >= 0)
                LoadLevel(level);
            Input.mouseDown = Input.mouseUp = false;
            Input.key = KeyCode.None;
        }

        internal static void RequestLevel(int level) => levelToLoad = level;
        static bool Running(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Awaken(GameObject g)
        {
            foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
        }

        internal static void Resume(Routine r)
        {
            if (!r.owner || !r.owner.gameObject.activeInHierarchy)
                return;
            try
            {
                if (!r.routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return;
            }
            r.frame = frameCount;
            r.until = Time.time + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        /// <summary>Calls a method of the behaviour by name, private ones too, as Unity's messages do;
        /// one that returns IEnumerator runs as a coroutine. False when it has no such method.</summary>
        public static bool Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Find(b.GetType(), name, value == null ? 0 : 1);
            if (m == null)
                return false;
            try
            {
                object result = m.Invoke(b, value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType) });
                if (result is IEnumerator e)
                    b.StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
            return true;
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name + parameters), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name + parameters)] = found;
        }

        /// <summary>Copies what a scene would keep of a component (its public fields), pointing the
        /// references inside the cloned hierarchy at the clones.</summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform t)
            {
                to.transform.localPosition = t.localPosition;
                to.transform.localScale = t.localScale;
                to.transform.localEulerAngles = t.localEulerAngles;
                return;
            }
            // Only public fields copy over; Unity also copies private fields marked
            // SerializeField.
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v = f.GetValue(from);
                if (v is Object o && map.ContainsKey(o))
                    v = map[o];
                else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    Array copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.ContainsKey(e))
                            copy.SetValue(map[e], i);
                    v = copy;
                }
                f.SetValue(to, v);
            }
        }
    }
}
