// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with one global world of objects, coroutines and a player loop that the host
// calls once a frame (PlayerLoop.Step). No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static int ms_nextId;
        internal int m_id = ++ms_nextId;
        internal bool m_destroyed;
        string m_name;


        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed || o.IsDetached(); }
        internal virtual bool IsDetached() { return false; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives only the name, unlike Unity, whose Object.ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if ((object)obj != null) PlayerLoop.ms_toDestroy.Add(new KeyValuePair<Object, double>(obj, Time.ms_time + t)); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        /// <summary>Copies the original's whole object and its children under the parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original is GameObject ? (GameObject)(Object)original : ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = GameObject.Clone(src, parent, map);
            copy.name = src.name + "(Clone)";
            foreach (Object o in map.Values) { if (o is Component) GameObject.Remap((Component)o, map); }
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> ms_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        bool m_active = true;

        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, Transform parent)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (parent != null) transform.SetParent(parent, false);
            ms_all.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return !m_destroyed && m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent, and an object switched on gets Awake only at the next
        /// Step, unlike Unity, which sends these at once.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            // Deactivating stops the coroutines of behaviours on this object and below it.
            if (!value)
            {
                foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>()) mb.StopAllCoroutines();
            }
        }

        void Attach(Component c) { c.m_gameObject = this; m_components.Add(c); if (c is Behaviour) PlayerLoop.ms_behaviours.Add((Behaviour)c); }

        /// <summary>
        /// Awake waits for the next Step, unlike Unity, which calls it inside AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { T c = new T(); Attach(c); return c; }
        public Component AddComponent(Type t) { Component c = (Component)Activator.CreateInstance(t, true); Attach(c); return c; }

        public T GetComponent<T>() { foreach (Component c in m_components) { if (c is T) return (T)(object)c; } return default(T); }
        public Component GetComponent(Type t) { foreach (Component c in m_components) { if (t.IsInstanceOfType(c)) return c; } return null; }

        /// <summary>
        /// Takes inactive children too and returns a List, unlike Unity, which skips inactive
        /// objects by default and returns an array.
        /// </summary>
        public List<T> GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in m_components) { if (c is T) found.Add((T)(object)c); }
            foreach (Transform child in transform.m_children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found;
        }

        /// <summary>Calls the named method, public or private, on every behaviour of this object.</summary>
        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_components.ToList())
            {
                MethodInfo m = PlayerLoop.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                PlayerLoop.Invoke(c, m, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// Matches the whole name only, unlike Unity, which also takes a '/' path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in ms_all) { if (go.name == name && go.activeInHierarchy) return go; }
            return null;
        }

        internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name, parent);
            copy.m_active = src.m_active;
            copy.tag = src.tag;
            map[src] = copy;
            map[src.transform] = copy.transform;
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localRotation = src.transform.localRotation;
            copy.transform.localScale = src.transform.localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component cc = c.CloneComponent();
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_children.ToList()) Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Only fields that hold an Object directly are remapped, unlike Unity, which also remaps
        /// references inside serialized arrays and lists.
        /// </summary>
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object v = f.GetValue(c) as Object;
                    Object mapped;
                    if ((object)v != null && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject != null ? m_gameObject.name : base.name; } set { if (m_gameObject != null) m_gameObject.name = value; else base.name = value; } }
        internal override bool IsDetached() { return m_gameObject == null || m_gameObject.m_destroyed; }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }

        /// <summary>
        /// Copies every instance field, private ones included, unlike Unity's Instantiate, which
        /// copies only serialized fields.
        /// </summary>
        internal virtual Component CloneComponent()
        {
            Component c = (Component)MemberwiseClone();
            c.m_gameObject = null;
            c.m_id = ++ms_nextId;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool m_awoken, m_started;
        public bool isActiveAndEnabled { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        internal override Component CloneComponent()
        {
            Behaviour b = (Behaviour)base.CloneComponent();
            b.m_awoken = b.m_started = false;
            return b;
        }
    }

    public class Coroutine
    {
        internal IEnumerator m_routine;
        internal double m_resumeAt;
        internal int m_resumeFrame;
        internal bool m_stopped;
        internal Coroutine(IEnumerator routine) { m_routine = routine; }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        internal override Component CloneComponent()
        {
            MonoBehaviour m = (MonoBehaviour)base.CloneComponent();
            m.m_coroutines = new List<Coroutine>();
            return m;
        }

        /// <summary>Runs the routine at once up to its first yield, as Unity does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive");
                return null;
            }
            Coroutine co = new Coroutine(routine);
            m_coroutines.Add(co);
            PlayerLoop.Advance(this, co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? new object[0] : new object[] { value }));
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_coroutines) { if (co.m_routine == routine) co.m_stopped = true; }
            m_coroutines.RemoveAll(co => co.m_routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.m_stopped = true;
            m_coroutines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_coroutines) co.m_stopped = true;
            m_coroutines.Clear();
        }
    }

    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
        public Transform GetChild(int i) { return m_children[i]; }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = p;
            if (p != null) p.m_children.Add(this);
            if (worldPositionStays) position = pos;
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x != 0 ? local.x / s.x : 0, s.y != 0 ? local.y / s.y : 0, s.z != 0 ? local.z / s.z : 0);
        }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    /// <summary>
    /// The frame the host runs: Awake and Start once, Update on active enabled behaviours,
    /// coroutines, then 2D trigger messages, then delayed destroys.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<Behaviour> ms_behaviours = new List<Behaviour>();
        internal static readonly List<KeyValuePair<Object, double>> ms_toDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, MethodInfo> ms_methods = new Dictionary<string, MethodInfo>();

        public static int frameCount { get; private set; }

        /// <summary>Clears the world, so that a host can start the game again with fresh state.</summary>
        public static void Reset()
        {
            GameObject.ms_all.Clear();
            ms_behaviours.Clear();
            ms_toDestroy.Clear();
            Physics2D.ms_pairs.Clear();
            Input.Reset();
            Time.Reset();
            frameCount = 0;
        }

        /// <summary>
        /// FixedUpdate and LateUpdate are never called, and trigger messages come after Update and
        /// coroutines, unlike Unity, which runs physics and its trigger callbacks before Update.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            frameCount++;
            foreach (Behaviour b in ms_behaviours.ToList())
            {
                if (!b.m_awoken && b.gameObject != null && b.gameObject.activeInHierarchy) { b.m_awoken = true; Call(b, "Awake"); }
            }
            foreach (Behaviour b in ms_behaviours.ToList())
            {
                if (!b.m_started && b.m_awoken && b.isActiveAndEnabled) { b.m_started = true; Call(b, "Start"); }
            }
            foreach (Behaviour b in ms_behaviours.ToList())
            {
                if (b.m_started && b.isActiveAndEnabled) Call(b, "Update");
            }
            foreach (Behaviour b in ms_behaviours.ToList())
            {
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb == null || mb.m_coroutines.Count == 0) continue;
                foreach (Coroutine co in mb.m_coroutines.ToList())
                {
                    if (!co.m_stopped && frameCount >= co.m_resumeFrame && Time.ms_time >= co.m_resumeAt) Advance(mb, co);
                }
            }
            Physics2D.SendTriggers();
            foreach (KeyValuePair<Object, double> d in ms_toDestroy.ToList())
            {
                if (Time.ms_time < d.Value) continue;
                ms_toDestroy.Remove(d);
                Remove(d.Key);
            }
        }

        /// <summary>
        /// A destroyed component is only marked and stays in its object's list, and a behaviour
        /// stays in ms_behaviours and keeps getting Update. No OnDestroy is sent, unlike Unity,
        /// which removes the component and sends OnDestroy.
        /// </summary>
        static void Remove(Object o)
        {
            GameObject go = o as GameObject;
            if (go == null) { o.m_destroyed = true; return; }
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>()) mb.StopAllCoroutines();
            foreach (Transform child in go.transform.m_children.ToList()) Remove(child.gameObject);
            go.transform.SetParent(null, false);
            go.m_destroyed = true;
            foreach (Component c in go.m_components) { c.m_destroyed = true; if (c is Behaviour) ms_behaviours.Remove((Behaviour)c); }
            GameObject.ms_all.Remove(go);
        }

        internal static void Advance(MonoBehaviour owner, Coroutine co)
        {
            bool more;
            try { more = co.m_routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
            if (co.m_stopped) return;
            if (!more) { owner.m_coroutines.Remove(co); return; }
            // Any value other than WaitForSeconds, a nested Coroutine included, waits one frame,
            // unlike Unity, where yielding a Coroutine waits for it to finish.
            WaitForSeconds wait = co.m_routine.Current as WaitForSeconds;
            co.m_resumeFrame = frameCount + 1;
            co.m_resumeAt = wait != null ? Time.ms_time + wait.m_seconds - 1e-9 : 0;
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + "." + name;
            MethodInfo m;
            if (ms_methods.TryGetValue(key, out m)) return m;
            for (Type s = t; s != null && m == null; s = s.BaseType)
            {
                m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            }
            ms_methods[key] = m;
            return m;
        }

        internal static void Call(Component c, string name) { MethodInfo m = FindMethod(c.GetType(), name); if (m != null) Invoke(c, m, null); }

        /// <summary>An exception in a message is logged and ends that message only, as in Unity.</summary>
        internal static void Invoke(Component c, MethodInfo m, object value)
        {
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? new object[0] : new object[] { value });
                if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); }
        }
    }
}
