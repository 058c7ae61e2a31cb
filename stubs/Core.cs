// Plain stand-in for the Unity engine core (objects, components, transforms, lifecycle, frame loop).
// It is not the real engine: it only runs the game's scripts on .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Clone(original, parent, true, position, rotation);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.comps.OfType<T>().Where(c => !c.destroyed && (c as Component).gameObject.activeInHierarchy).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new();
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        internal GameObject(string name, int bare) { this.name = name; Engine.objects.Add(this); }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, 0)
        {
            Attach(new Transform());
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.p == null || transform.p.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Propagate(this, !was);
        }

        /// <summary>
        /// Tags are compared as plain strings, so any string works as a tag here; Unity's tag
        /// methods accept only tags defined in the project.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        internal void Attach(Component c)
        {
            c.gameObject = this;
            comps.Add(c);
            Engine.comps.Add(c);
            if (c is Transform t) transform = t;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            if (c is Transform t)
            {
                // A RectTransform replaces the Transform, keeping pose, parent and children.
                var o = transform;
                t.lp = o.lp; t.lr = o.lr; t.p = o.p; t.kids = o.kids;
                foreach (var k in t.kids) k.p = t;
                if (t.p != null) t.p.kids[t.p.kids.IndexOf(o)] = t;
                o.destroyed = true;
                comps[0] = t; t.gameObject = this; transform = t; Engine.comps.Add(t);
                return t;
            }
            Attach(c);
            Engine.Ready(new List<Component> { c });
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            Collect(transform, r, includeInactive);
            return r.ToArray();
        }
        static void Collect<T>(Transform t, List<T> r, bool all)
        {
            if (!all && !t.gameObject.activeInHierarchy) return;
            r.AddRange(t.gameObject.comps.OfType<T>());
            foreach (var k in t.kids) Collect(k, r, all);
        }
        /// <summary>
        /// The walk up from this object returns the first match even on inactive objects, while
        /// Unity's GetComponentInParent skips inactive game objects unless includeInactive is true.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.p)
                foreach (var c in t.gameObject.comps) if (c is T x) return x;
            return default;
        }

        // Finds see active objects only, in creation order.
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && !g.destroyed && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag just matches no object here and gives an empty array, unlike Unity,
        /// which throws a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && !g.destroyed && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        // rdy: lifecycle may run; awoke: Awake done; live: OnEnable in effect.
        internal bool rdy, awoke, started, live;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool en = true;
        public bool enabled
        {
            get => en;
            set
            {
                if (en == value) return;
                en = value;
                if (value) Engine.Activate(this); else Engine.Deactivate(this, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Engine.StartCo(this, Engine.CallNamed(this, methodName) as IEnumerator, methodName);
        public void StopCoroutine(string methodName) { foreach (var c in Engine.cos) if (ReferenceEquals(c.owner, this) && c.name == methodName) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (var c in Engine.cos) if (ReferenceEquals(c.owner, this)) c.done = true; }
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invs.Add(new Inv { owner = this, name = methodName, due = Time.t + time, rate = repeatRate, frame = Time.frameCount });
        public void CancelInvoke() { foreach (var i in Engine.invs) if (ReferenceEquals(i.owner, this)) i.dead = true; }
        public void CancelInvoke(string methodName) { foreach (var i in Engine.invs) if (ReferenceEquals(i.owner, this) && i.name == methodName) i.dead = true; }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator it; internal string name;
        internal bool done; internal int frame; internal double until; internal Coroutine wait;
    }
    sealed class Inv { internal MonoBehaviour owner; internal string name; internal double due; internal float rate; internal int frame; internal bool dead; }

    public class Transform : Component
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal List<Transform> kids = new();
        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 position
        {
            // Transforms have no scale in this stub, so world position is only the parent's
            // position plus the parent-rotated local offset; Unity also applies the parents'
            // scale. For example, a parent at (10, 0, 0) rotated 90° about y puts a child at local
            // (1, 0, 0) at world (10, 0, -1).
            get => p == null ? lp : p.position + p.rotation * lp;
            set => lp = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
        }
        public Quaternion rotation
        {
            get => p == null ? lr : p.rotation * lr;
            set => lr = p == null ? value : Quaternion.Inverse(p.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Transform parent { get => p; set => SetParent(value); }
        public Transform root => p == null ? this : p.root;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var wp = position; var wr = rotation;
            bool was = gameObject.activeInHierarchy;
            p?.kids.Remove(this);
            p = parent;
            parent?.kids.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            if (was != gameObject.activeInHierarchy) Engine.Propagate(gameObject, !was);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }
        /// <summary>
        /// No scale is applied here, only rotation and translation; Unity's TransformPoint also
        /// multiplies by the transform's lossy scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 position) => this.position + rotation * position;
    }

    /// <summary>
    /// offsetMin and offsetMax are plain stored values that change neither position nor size,
    /// whereas in Unity setting them adjusts anchoredPosition and sizeDelta against the anchors.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    // The frame loop and the lifecycle; RunFrame and Reset are for the host and the tests.
    public static class Engine
    {
        internal static List<GameObject> objects = new();
        internal static List<Component> comps = new(), pending = new();
        internal static List<Coroutine> cos = new();
        internal static List<Inv> invs = new();
        internal static List<Object> doomed = new();
        internal static Dictionary<string, Action> scenes = new();
        internal static string nextScene;
        internal static bool loading;
        static readonly string[] names = { "Awake", "OnEnable", "OnDisable", "Start", "Update", "LateUpdate", "OnDestroy" };
        static readonly Dictionary<Type, MethodInfo[]> cache = new();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void RunFrame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.t += Time.deltaTime;
            Input.Frame();
            var cs = comps.ToArray(); // a snapshot: objects may come and go meanwhile
            foreach (var c in cs) if (c is MonoBehaviour && c.live && !c.started) { c.started = true; Call(c, 3); }
            foreach (var c in cs) if (c is MonoBehaviour && c.live && c.started) Call(c, 4);
            foreach (var c in cs) if (c is AI.NavMeshAgent a && a.live) a.Move(Time.deltaTime);
            foreach (var co in cos.ToArray())
                if (!co.done && co.frame < Time.frameCount && (co.wait != null ? co.wait.done : Time.t >= co.until)) Step(co);
            foreach (var i in invs.ToArray())
                if (!i.dead && i.frame < Time.frameCount && Time.t >= i.due)
                {
                    if (i.rate > 0) i.due += i.rate; else i.dead = true;
                    CallNamed(i.owner, i.name);
                }
            cos.RemoveAll(c => c.done);
            invs.RemoveAll(i => i.dead);
            foreach (var c in cs) if (c is MonoBehaviour && c.live && c.started) Call(c, 5);
            while (doomed.Count > 0)
            {
                var d = doomed.ToArray();
                doomed.Clear();
                foreach (var o in d) Kill(o);
            }
            Compact();
            if (nextScene != null) { var s = nextScene; nextScene = null; Load(s); }
        }

        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.p == null) Kill(g);
            objects.Clear(); comps.Clear(); pending.Clear(); cos.Clear(); invs.Clear(); doomed.Clear();
            nextScene = null; loading = false;
            Input.Reset();
            Time.t = 0; Time.deltaTime = 0; Time.timeScale = 1;
        }

        internal static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            foreach (var g in objects.ToArray()) if (g.transform.p == null) Kill(g);
            Compact();
            loading = true;
            try { build(); } finally { loading = false; }
            var p = pending;
            pending = new();
            Ready(p);
        }

        static void Compact() { objects.RemoveAll(g => g.destroyed); comps.RemoveAll(c => c.destroyed); }

        static void Kill(Object o)
        {
            // Destroying a Transform is silently ignored here; Unity also refuses it but logs an
            // error telling the caller to destroy the game object instead.
            if (o.destroyed || o is Transform) return;
            if (o is GameObject g) { g.transform.p?.kids.Remove(g.transform); Drop(g); }
            else if (o is Component c) { c.gameObject.comps.Remove(c); Drop(c); }
            else o.destroyed = true;
        }
        static void Drop(GameObject g)
        {
            foreach (var k in g.transform.kids.ToArray()) Drop(k.gameObject);
            foreach (var c in g.comps.ToArray()) Drop(c);
            g.destroyed = true;
        }
        static void Drop(Component c)
        {
            if (c.destroyed) return;
            Deactivate(c, true);
            if (c.awoke) Call(c, 6);
            c.destroyed = true;
        }

        // New components: serialization defaults, then Awake/OnEnable if their object is active.
        // Inside a scene builder this waits until the builder returns.
        internal static void Ready(List<Component> cs)
        {
            if (loading) { pending.AddRange(cs); return; }
            foreach (var c in cs) if (c is MonoBehaviour) Defaults(c, c.GetType(), typeof(MonoBehaviour), 0);
            foreach (var c in cs) c.rdy = true;
            foreach (var c in cs) Activate(c);
        }

        internal static void Activate(Component c)
        {
            if (!c.rdy || c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoke) { c.awoke = true; Call(c, 0); }
            if (c is Behaviour b && b.enabled && !c.live && c.gameObject.activeInHierarchy) { c.live = true; Call(c, 1); }
        }

        // stop: the object goes inactive or away, so its coroutines and invokes end too.
        internal static void Deactivate(Component c, bool stop)
        {
            if (c.live) { c.live = false; Call(c, 2); }
            if (!stop) return;
            foreach (var co in cos) if (ReferenceEquals(co.owner, c)) co.done = true;
            foreach (var i in invs) if (ReferenceEquals(i.owner, c)) i.dead = true;
        }

        internal static void Propagate(GameObject g, bool on)
        {
            foreach (var c in g.comps.ToArray()) if (on) Activate(c); else Deactivate(c, true);
            foreach (var k in g.transform.kids.ToArray()) if (k.gameObject.active) Propagate(k.gameObject, on);
        }

        static void Call(Component c, int i)
        {
            if (!(c is MonoBehaviour m)) return;
            var t = c.GetType();
            if (!cache.TryGetValue(t, out var ms)) cache[t] = ms = names.Select(n => Find(t, n)).ToArray();
            // Any lifecycle method that returns an IEnumerator is started as a coroutine here,
            // including Awake, Update and LateUpdate; Unity allows a coroutine Start but reports
            // an error for Awake or Update written as a coroutine.
            if (ms[i] != null && Run(c, ms[i]) is IEnumerator e) StartCo(m, e, null);
        }

        static MethodInfo Find(Type t, string n)
        {
            for (; t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(n, All, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        static object Run(Component c, MethodInfo m)
        {
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static object CallNamed(MonoBehaviour c, string n)
        {
            var m = Find(c.GetType(), n);
            if (m != null) return Run(c, m);
            Debug.LogError("No method " + c.GetType().Name + "." + n);
            return null;
        }

        internal static Coroutine StartCo(MonoBehaviour m, IEnumerator e, string n)
        {
            if (e == null) return null;
            if (!m.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + m.name + "' is inactive!"); return null; }
            var co = new Coroutine { owner = m, it = e, name = n };
            cos.Add(co);
            Step(co);
            return co;
        }

        // Runs a coroutine to its next yield and records what it waits for.
        static void Step(Coroutine co)
        {
            co.frame = Time.frameCount; co.wait = null; co.until = 0;
            object y;
            try
            {
                if (!co.it.MoveNext()) { co.done = true; return; }
                y = co.it.Current;
            }
            catch (Exception e) { Debug.LogException(e); co.done = true; return; }
            if (y is WaitForSeconds w) co.until = Time.t + w.s;
            else if (y is IEnumerator ie) co.wait = StartCo(co.owner, ie, null);
            else co.wait = y as Coroutine;
        }

        internal static T Clone<T>(T o, Transform parent, bool place, Vector3 pos, Quaternion rot) where T : Object
        {
            // Only game objects and components can be cloned here, since anything else fails the
            // cast to Component; Unity's Instantiate also clones other objects such as
            // ScriptableObject assets.
            var src = o as GameObject ?? ((Component)(Object)o).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            var g = Copy(src, parent, map, made);
            foreach (var kv in map.ToArray())
                if (kv.Key is Component a) CopyFields(a, kv.Value, a.GetType(), typeof(Component), map);
            var t = g.transform;
            if (place) { t.position = pos; t.rotation = rot; }
            else if (parent == null) { t.lp = src.transform.position; t.lr = src.transform.rotation; }
            g.name += "(Clone)";
            Ready(made);
            return (T)map[o];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> made)
        {
            var g = new GameObject(s.name, 0) { tag = s.tag, layer = s.layer, active = s.active };
            map[s] = g;
            foreach (var c in s.comps)
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n); map[c] = n; made.Add(n);
            }
            var t = g.transform;
            t.lp = s.transform.lp; t.lr = s.transform.lr; t.p = parent;
            parent?.kids.Add(t);
            foreach (var k in s.transform.kids) Copy(k.gameObject, t, map, made);
            return g;
        }

        static void CopyFields(object from, object to, Type t, Type stop, Dictionary<object, object> map)
        {
            for (; t != stop; t = t.BaseType)
                if (t != typeof(Transform))
                    foreach (var f in t.GetFields(All)) f.SetValue(to, Dup(f.GetValue(from), map));
        }

        // Copy of a field value: references into the copied hierarchy remapped, arrays, lists and
        // [Serializable] classes copied, anything else shared.
        static object Dup(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var r)) return r;
            var t = v.GetType();
            if (v is Array a)
            {
                var b = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = b;
                for (int i = 0; i < a.Length; i++) b.SetValue(Dup(a.GetValue(i), map), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (var e in (IList)v) l.Add(Dup(e, map));
                return l;
            }
            if (!UserSer(t)) return v;
            var n = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            CopyFields(v, n, t, typeof(object), map);
            return n;
        }

        static bool UserSer(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
        static bool Ser(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string)
            || t.Assembly != typeof(object).Assembly && (t.IsValueType || typeof(Object).IsAssignableFrom(t) || UserSer(t));

        // Unity's serialization defaults for null public or [SerializeField] fields.
        static void Defaults(object o, Type t, Type stop, int depth)
        {
            for (; t != stop; t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
                    var v = f.GetValue(o);
                    if (v == null && (v = New(f.FieldType)) != null) f.SetValue(o, v);
                    if (v is string[] s) { for (int i = 0; i < s.Length; i++) s[i] ??= ""; }
                    else if (v != null && depth < 7 && UserSer(v.GetType())) Defaults(v, v.GetType(), typeof(object), depth + 1);
                }
        }

        static object New(Type t) =>
            t == typeof(string) ? "" :
            t.IsArray ? (Ser(t.GetElementType()) ? Array.CreateInstance(t.GetElementType(), 0) : null) :
            t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? (Ser(t.GetGenericArguments()[0]) ? Activator.CreateInstance(t) : null) :
            UserSer(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : null;
    }
}
