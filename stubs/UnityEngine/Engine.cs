// Stand-in for the Unity engine's player loop: the frame (fixed 1/60 s), the messages sent by
// reflection on the most-derived type (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy), coroutines, Invoke, destruction at the end of the frame, Instantiate's cloning and
// scene loading. The start program registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        public class SceneData
        {
            public string name;
            public int buildIndex;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly Dictionary<Behaviour, (bool awoken, bool started, bool live)> state = new Dictionary<Behaviour, (bool, bool, bool)>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<(int index, bool additive)> pendingLoads = new List<(int, bool)>();
        static readonly List<RoutineState> routines = new List<RoutineState>();
        static readonly List<InvokeState> invokes = new List<InvokeState>();
        static int building;

        internal static SceneData DontDestroyScene = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
        internal static SceneData ActiveScene = new SceneData { name = "", buildIndex = -1 };
        internal static SceneData BuildScene = ActiveScene;

        public const float FrameTime = 1f / 60f;
        /// <summary>Application.Quit was called.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Forgets every object, scene, time and key: a fresh engine.</summary>
        public static void Reset()
        {
            // The last run's objects are destroyed (OnDisable, OnDestroy) and compare equal to null.
            foreach (GameObject go in Objects.ToList()) DestroyNow(go);
            Objects.Clear(); Roots.Clear(); behaviours.Clear(); state.Clear(); destroyQueue.Clear();
            scenes.Clear(); pendingLoads.Clear(); routines.Clear(); invokes.Clear(); building = 0;
            ActiveScene = new SceneData { name = "", buildIndex = -1 };
            BuildScene = ActiveScene;
            DontDestroyScene = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 };
            QuitRequested = false;
            Time.Reset(); Input.Reset(); MovementEffects.Timing.Reset(); PlayerPrefs.Reload();
            AudioListener.volume = 1f;
            Purchasing.Store.Reset();
            Social.Active = new SocialPlatforms.Local();
        }

        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);
        internal static int SceneIndex(string name) => scenes.FirstOrDefault(s => s.Value.name == name).Key;

        /// <summary>Builds a scene at once, as the first scene of the program is loaded.</summary>
        public static void LoadSceneNow(int buildIndex, bool additive = false)
        {
            if (!scenes.TryGetValue(buildIndex, out var scene))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded: it is not registered");
                return;
            }
            SceneData data = new SceneData { name = scene.name, buildIndex = buildIndex };
            if (!additive)
            {
                foreach (GameObject root in Roots.ToList())
                    if (root.scene != DontDestroyScene) DestroyNow(root);
                MovementEffects.Timing.KillAll();
                ActiveScene = data;
            }
            BuildScene = data;
            building++;
            try { scene.build(); }
            finally
            {
                building--;
                BuildScene = ActiveScene;
            }
            foreach (GameObject root in Roots.Where(r => r.scene == data).ToList()) Refresh(root);
        }

        internal static AsyncOperation QueueLoad(int index, bool additive)
        {
            pendingLoads.Add((index, additive));
            return new AsyncOperation();
        }

        /// <summary>Makes an object an asset (a prefab): outside every scene, never awake, cloned by Instantiate.</summary>
        public static void MakeAsset(GameObject go)
        {
            go.asset = true;
            Roots.Remove(go);
        }

        internal static void Register(GameObject go)
        {
            Objects.Add(go);
            Roots.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Add(b);
                state[b] = (false, false, false);
                if (building == 0) RefreshBehaviour(b);
            }
        }

        internal static void ActivationChanged(GameObject go)
        {
            if (building == 0) Refresh(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building == 0) RefreshBehaviour(b);
        }

        static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToList())
                if (c is Behaviour b) RefreshBehaviour(b);
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        static void RefreshBehaviour(Behaviour b)
        {
            if (b.destroyed || !state.TryGetValue(b, out var s)) return;
            if (!s.awoken && b.gameObject.activeInHierarchy)
            {
                state[b] = s = (true, s.started, s.live);
                if (b is MonoBehaviour mb) CallMessage(mb, "Awake");
                else if (b is Animator a) a.OnAwake();
            }
            if (b.destroyed || !state.TryGetValue(b, out s)) return;
            if (!s.live && b.isActiveAndEnabled)
            {
                state[b] = (s.awoken, s.started, true);
                if (b is MonoBehaviour mb) CallMessage(mb, "OnEnable");
            }
            else if (s.live && !b.isActiveAndEnabled)
            {
                state[b] = (s.awoken, s.started, false);
                if (b is MonoBehaviour mb)
                {
                    if (!b.gameObject.activeInHierarchy) StopAllCoroutines(mb);
                    CallMessage(mb, "OnDisable");
                }
            }
        }

        #region Messages
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            methodCache[(type, name)] = m;
            return m;
        }

        internal static object CallMethod(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            // A virtual method is called on the most-derived override.
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg ?? DefaultOf(m.GetParameters()[0].ParameterType) };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static object DefaultOf(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

        static void CallMessage(MonoBehaviour mb, string name)
        {
            object result = CallMethod(mb, name, null);
            if (result is IEnumerator routine && !mb.destroyed) StartCoroutine(mb, routine);
        }
        #endregion

        #region Frame
        /// <summary>Runs one frame: Start, Update, coroutines, Timing, animators, LateUpdate, end of frame.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            foreach (Behaviour b in behaviours.ToList())
            {
                if (!(b is MonoBehaviour mb) || !b.isActiveAndEnabled || !state.TryGetValue(b, out var s) || s.started) continue;
                state[b] = (s.awoken, true, s.live);
                CallMessage(mb, "Start");
            }
            ForStarted("Update");
            RunInvokes();
            RunRoutines();
            MovementEffects.Timing.Tick();
            foreach (Animator a in behaviours.OfType<Animator>().ToList())
                if (a.isActiveAndEnabled) a.Tick(Time.deltaTime);
            ForStarted("LateUpdate");
            EndFrame();
            Input.EndFrame();
        }

        static void ForStarted(string message)
        {
            foreach (Behaviour b in behaviours.ToList())
                if (b is MonoBehaviour mb && b.isActiveAndEnabled && state.TryGetValue(b, out var s) && s.started)
                    CallMessage(mb, message);
        }

        static void EndFrame()
        {
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            while (pendingLoads.Count > 0)
            {
                var load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                LoadSceneNow(load.index, load.additive);
            }
        }

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        /// <summary>
        /// A Transform given here destroys its whole GameObject, where Unity refuses to destroy a
        /// Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                Objects.Remove(go);
                Roots.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && state.TryGetValue(b, out var s))
            {
                if (b is MonoBehaviour mb)
                {
                    StopAllCoroutines(mb);
                    CancelInvoke(mb, null);
                    if (s.live) CallMessage(mb, "OnDisable");
                    if (s.awoken) CallMessage(mb, "OnDestroy");
                }
                state.Remove(b);
                behaviours.Remove(b);
            }
            c.destroyed = true;
        }
        #endregion

        #region Coroutines and Invoke
        class RoutineState
        {
            public MonoBehaviour owner;
            public Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public float resumeAt;
            public bool done;
            public Coroutine handle;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            RoutineState r = new RoutineState { owner = owner, handle = new Coroutine() };
            r.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return r.handle;
            }
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Advance(RoutineState r)
        {
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; r.stack.Clear(); }
                if (!more)
                {
                    if (r.stack.Count > 0) r.stack.Pop();
                    if (r.stack.Count == 0) { r.done = true; routines.Remove(r); return; }
                    continue;
                }
                object y = top.Current;
                r.resumeAt = 0;
                // Only WaitForSeconds and nested enumerators are waited on; any other value
                // resumes the routine on the next frame, so a yielded Coroutine handle does not
                // wait for that coroutine to finish as it does in Unity.
                switch (y)
                {
                    case WaitForSeconds w: r.resumeAt = Time.time + w.seconds; return;
                    case IEnumerator nested: r.stack.Push(nested); continue;
                    default: return;
                }
            }
        }

        static void RunRoutines()
        {
            foreach (RoutineState r in routines.ToList())
            {
                if (r.done || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) continue;
                if (r.resumeAt > 0 && Time.time < r.resumeAt) continue;
                Advance(r);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine c)
        {
            foreach (RoutineState r in routines.Where(r => r.owner == owner && r.handle == c).ToList()) { r.done = true; routines.Remove(r); }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (RoutineState r in routines.Where(r => ReferenceEquals(r.owner, owner)).ToList()) { r.done = true; routines.Remove(r); }
        }

        class InvokeState
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add(new InvokeState { owner = owner, method = method, at = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeState i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.at > Time.time || i.owner.destroyed || !i.owner.gameObject.activeInHierarchy) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                // A method name that is not found is skipped silently, where Unity logs that the
                // Invoke couldn't be called.
                CallMethod(i.owner, i.method, null);
            }
        }
        #endregion

        #region Instantiate
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject clone;
            try
            {
                clone = CloneHierarchy(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (parent != null) clone.transform.SetParent(parent, false);
            }
            finally { building--; }
            if (building == 0) Refresh(clone);
            return clone;
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { activeSelfValue = source.activeSelfValue, tag = source.tag, layer = source.layer };
            map[source] = go;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            map[from] = to;
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                go.components.Add(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
                ComponentAdded(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static bool IsEngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // All fields of this assembly's own types are copied, private ones too, so a
                    // cloned Animator keeps its source's current state and elapsed time rather
                    // than starting in the default state as a Unity clone does.
                    bool serialized = IsEngineType(t) || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized;
                    if (!serialized || f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CopyValue(item, map));
                    return newList;
                // Delegates are copied and re-aimed at the copies where their target was cloned;
                // Unity does not serialize plain delegates, so there a clone's delegate fields
                // keep only what the field initializers give.
                case Delegate d:
                    Delegate result = null;
                    foreach (Delegate part in d.GetInvocationList())
                    {
                        Delegate p = part;
                        if (part.Target is Object target && map.TryGetValue(target, out Object newTarget))
                            p = Delegate.CreateDelegate(part.GetType(), newTarget, part.Method);
                        result = Delegate.Combine(result, p);
                    }
                    return result;
            }
            Type type = value.GetType();
            if (type.IsValueType || type.IsEnum) return value;
            if (type.IsSerializable || IsEngineType(type))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            // Other reference types are shared by source and clone; Unity does not serialize them,
            // so there the clone keeps what its own initializers made.
            return value;
        }
        #endregion
    }

    public class Coroutine { }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction { }

    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset() { time = unscaledTime = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1f; }
        internal static void Advance(float frame)
        {
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            time += deltaTime;
            unscaledTime += frame;
        }
    }
}
