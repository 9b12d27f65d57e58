// Stand-in for the Unity engine (UnityEngine): the host's part. One call to Frame advances one
// frame of play the way the engine would: Awake/OnEnable for what came alive, Start, FixedUpdate,
// Update, coroutines and Invoke, OnGUI, then due Destroys and a level load. The example and the
// tests build a scene with it and do what the player and the engine would (keys, contacts,
// animation events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Pending
        {
            public readonly object target; public readonly string method; public readonly float due;
            public Pending(object target, string method, float due) { this.target = target; this.method = method; this.due = due; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int nextOrder;
        internal static bool inFrame;
        static string levelToLoad;

        /// <summary>Everything Debug logged, errors and exceptions included, and those alone.</summary>
        public static readonly List<string> log = new List<string>(), errors = new List<string>();
        public static int frameCount { get; private set; }
        public static int vibrations { get; internal set; }
        public static int quits { get; internal set; }

        /// <summary>A prefab asset: no part of the scene until Instantiate puts a copy in it.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        /// <summary>Holds a key or button from the next frame on (GetKeyDown/GetButtonDown in that frame).</summary>
        public static void Press(string key) { pressed.Add(key); }
        /// <summary>Lets it go in the next frame (GetKeyUp in that frame).</summary>
        public static void Release(string key) { released.Add(key); }

        /// <summary>
        /// A contact between two colliders, as the physics engine reports it: phase "Enter", "Stay"
        /// or "Exit" goes to both objects as OnTrigger{phase}2D, or OnTrigger{phase} for 3D colliders.
        /// </summary>
        public static void Touch(Component a, Component b, string phase = "Enter")
        {
            string message = "OnTrigger" + phase + (a is Collider2D ? "2D" : "");
            // An exception from a receiver of a's message leaves Touch here before b is told,
            // since Send does not catch it. Unity logs a throwing trigger callback and still
            // delivers the contact to both objects.
            if (a.gameObject.activeInHierarchy) Send(a.gameObject, message, b, true, SendMessageOptions.DontRequireReceiver);
            if (b.gameObject.activeInHierarchy) Send(b.gameObject, message, a, true, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Plays frames of the given length for the given span of time.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            inFrame = true;
            try
            {
                // Awake and OnEnable here follow the order in which components were attached and
                // ignore DefaultExecutionOrder. Unity applies its script execution order to Awake
                // and OnEnable as well as to Start and Update.
                foreach (Component c in SceneComponents()) { c.loaded = true; Wake(c); }
                Time.deltaTime = deltaTime;
                Time.time += deltaTime;
                down.Clear(); up.Clear();
                down.UnionWith(pressed); pressed.Clear();
                up.UnionWith(released); released.Clear();

                // FixedUpdate runs exactly once per Frame, whatever deltaTime is. Unity runs it as
                // many times, zero or more, as whole fixedDeltaTime steps fit into the time that
                // has passed.
                Call("FixedUpdate");
                Call("Update");
                foreach (Coroutine co in coroutines.ToList())
                    if (co.resumeFrame <= frameCount && co.resumeAt <= Time.time + 1e-5f) Step(co);
                foreach (Pending p in invokes.Where(p => p.due <= Time.time + 1e-5f).ToList())
                {
                    invokes.Remove(p);
                    MonoBehaviour mb = (MonoBehaviour)p.target;
                    if (mb) Guard(() => Invoke(mb, Find(mb.GetType(), p.method, false), null, false));
                }
                Call("OnGUI");
                foreach (Pending p in destroys.Where(p => p.due <= Time.time + 1e-5f).ToList())
                {
                    destroys.Remove(p);
                    DestroyNow((Object)p.target);
                }
                if (levelToLoad != null) LoadLevelNow();
            }
            finally
            {
                frameCount++;
                inFrame = false;
            }
        }

        /// <summary>A fresh start of the application: no scene, no saved data, time at 0.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); invokes.Clear(); destroys.Clear(); coroutines.Clear();
            down.Clear(); up.Clear(); pressed.Clear(); released.Clear();
            log.Clear(); errors.Clear();
            Time.time = 0; Time.deltaTime = 0; frameCount = 0; vibrations = 0; quits = 0;
            levelToLoad = null; Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
            ES2.Reset();
            Services.Reset();
        }

        internal static void LoadLevel(string name)
        {
            levelToLoad = name;
            if (!inFrame) LoadLevelNow();
        }

        /// <summary>
        /// Loading a level here only destroys the root objects not kept by DontDestroyOnLoad and
        /// records the name. Unlike Unity, it makes no objects of the new level.
        /// </summary>
        static void LoadLevelNow()
        {
            foreach (GameObject go in SceneObjects().ToList())
                if (go.transform.parent == null && !go.kept) DestroyNow(go);
            Application.loadedLevelName = levelToLoad;
            levelToLoad = null;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = objects.Count - 1; i >= 0; i--) if (i < objects.Count && objects[i].inScene) yield return objects[i];
        }

        static List<Component> SceneComponents()
        {
            return objects.Where(go => go.inScene).SelectMany(go => go.components).OrderBy(c => c.order).ToList();
        }

        internal static string PathOf(GameObject go)
        {
            return (go.transform.parent == null ? "" : PathOf(go.transform.parent.gameObject)) + "/" + go.name;
        }

        static readonly Dictionary<Type, int> executionOrders = new Dictionary<Type, int>();

        static int ExecutionOrder(Component c)
        {
            Type t = c.GetType();
            if (!executionOrders.TryGetValue(t, out int order))
                executionOrders[t] = order = t.GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0;
            return order;
        }

        static bool Running(Component c)
        {
            return c is MonoBehaviour mb && mb.awoken && mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
        }

        /// <summary>Start for everything that runs and has not started, those it brings to life included.</summary>
        static void StartAll()
        {
            List<Component> due;
            while ((due = SceneComponents().Where(c => Running(c) && !((MonoBehaviour)c).started).ToList()).Count > 0)
                foreach (MonoBehaviour mb in due.OrderBy(ExecutionOrder))
                    if (Running(mb) && !mb.started) { mb.started = true; Message(mb, "Start"); }
        }

        static void Call(string message)
        {
            StartAll();
            foreach (Component c in SceneComponents().OrderBy(ExecutionOrder))
                if (Running(c) && ((MonoBehaviour)c).started) Message((MonoBehaviour)c, message);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken || !mb.loaded || mb.destroyed || !mb.gameObject.inScene || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Message(mb, "Awake");
            if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; Message(mb, "OnEnable"); }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (nowActive)
                {
                    if (!mb.awoken) Wake(mb);
                    else if (mb.isEnabled && !mb.enabledCalled) { mb.enabledCalled = true; Message(mb, "OnEnable"); }
                }
                else if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Message(mb, "OnDisable");
                }
            }
            if (!nowActive) coroutines.RemoveAll(co => co.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) ActiveChanged(child.gameObject, nowActive);
        }

        internal static void EnableChanged(MonoBehaviour mb, bool value)
        {
            if (value == mb.enabledCalled) return;
            mb.enabledCalled = value;
            Message(mb, value ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Copies an object with its children and components. Fields are copied as Unity
        /// serializes them (public or [SerializeField]); references to parts of the original point
        /// at the copy's own parts. The copy is woken at once.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Component c in map.Values.OfType<Component>().OrderBy(c => c.order).ToList()) Wake(c);
            return (Object)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parentTransform = parent;
            if (parent != null) parent.children.Add(copy.transform);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                cc.loaded = true;
                if (c is Behaviour b) ((Behaviour)cc).isEnabled = b.isEnabled;
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children) CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serialized(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A null field of a serializable class stays null in the copy. Unity's serializer has
            // no null for such fields and gives the copy a new instance instead.
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            object nested = Activator.CreateInstance(value.GetType());
            CopyFields(value, nested, map);
            return nested;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj) destroys.Add(new Pending(obj, null, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c && !(c is Transform))
            {
                Retire(c);
                c.gameObject.components.Remove(c);
                // A component destroyed on its own keeps its coroutines here, because only the
                // destroy of a whole game object removes them from the list. Unity stops the
                // coroutines of a destroyed MonoBehaviour.
                return;
            }
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (Component comp in go.components.ToList()) Retire(comp);
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
            coroutines.RemoveAll(co => co.owner.gameObject == go);
        }

        static void Retire(Component c)
        {
            if (c is MonoBehaviour mb && mb.enabledCalled) { mb.enabledCalled = false; Message(mb, "OnDisable"); }
            if (c is MonoBehaviour awake && awake.awoken) Message(awake, "OnDestroy");
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more) { coroutines.Remove(co); return; }
            co.resumeFrame = frameCount + (inFrame ? 1 : 0);
            // Any yielded value other than WaitForSeconds, a Coroutine returned by StartCoroutine
            // included, resumes in the next frame. Unity waits for a yielded coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, false);
            if (m != null) Guard(() => Invoke(mb, m, null, false));
        }

        /// <summary>SendMessage: every component of the object with a method of that name, whatever its access.</summary>
        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (go.activeInHierarchy)
                foreach (Component c in go.components.ToList())
                {
                    MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), name, hasValue) : null;
                    if (m == null || c.destroyed) continue;
                    received = true;
                    Invoke(c, m, value, hasValue);
                }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        static MethodInfo Find(Type type, string name, bool withValue)
        {
            if (methods.TryGetValue((type, name + withValue), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length == (withValue ? 1 : 0)).ToArray();
                if (candidates.Length > 0) found = candidates[0];
            }
            return methods[(type, name + withValue)] = found;
        }

        static void Invoke(object target, MethodInfo m, object value, bool hasValue)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new[] { hasValue ? value : null };
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
