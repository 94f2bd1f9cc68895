// The host loop that stands in for the Unity engine's player loop. One call runs one frame: fixed
// steps (FixedUpdate, 2D physics), Start and Update, Invoke timers, coroutines, tweens, LateUpdate,
// end-of-frame coroutines, a pending scene load, then the destroys that are due. It also builds
// scenes for the host (serialized references that the host leaves empty get blank placeholders)
// and keeps what the game logs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    /// <summary>
    /// Keeps every live object, script, Invoke timer, coroutine and pending destroy in static lists
    /// that the host drives through Frame, Run and RunUntil, and that Reset empties between runs.
    /// Objects and components carry destroyed flags and are pruned from the lists only at the end
    /// of Frame, so each pass walks a copy and skips what is flagged. While deferLifecycle is above
    /// zero, Sync and RefreshTree do nothing, so BuildScene and Fill can build whole trees before
    /// any Awake runs.
    /// </summary>
    public static class Engine
    {
        /// <summary>Builds the roots of scene N; called by SceneManager.LoadScene(N).</summary>
        public static Action<int> SceneBuilder;
        public static int CurrentScene = -1;
        /// <summary>Every line the game logged, and the errors and exceptions among them.</summary>
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static bool Echo = true;
        /// <summary>Components whose references the scene leaves empty (set at run time): no placeholders.</summary>
        public static readonly HashSet<Type> NotFilled = new HashSet<Type>();

        internal static int deferLifecycle;
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _scripts = new List<MonoBehaviour>();
        static readonly List<Invocation> _invokes = new List<Invocation>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<GameObject> _filled = new HashSet<GameObject>();
        static int _pendingScene = -1;
        static AsyncOperation _pendingOp;
        static float _fixedAccum;
        static bool _logging;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        // ---------------------------------------------------------------- host API

        public static void Frame(float dt = 1f / 60f)
        {
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            _fixedAccum += Time.deltaTime;
            // The number of fixed steps in one frame has no cap here, so a long dt runs all of
            // them. Unity limits this catch-up with Time.maximumDeltaTime. For example, dt 0.1
            // with a fixed step of 0.02 runs five FixedUpdate and physics steps in this frame.
            while (_fixedAccum >= Time.fixedDeltaTime - 1e-6f)
            {
                _fixedAccum -= Time.fixedDeltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                StartPass();
                CallAll("FixedUpdate");
                Physics2DWorld.Step(Time.fixedDeltaTime);
            }
            StartPass();
            CallAll("Update");
            RunInvokes();
            RunCoroutines(false);
            DG.Tweening.DOTween.Update(Time.deltaTime, dt);
            CallAll("LateUpdate");
            RunCoroutines(true);
            LoadPendingScene();
            RunDestroys();
            _scripts.RemoveAll(s => s.destroyed);
            _objects.RemoveAll(o => o.destroyed);
            // This writes PlayerPrefs every frame. Unity writes them only on PlayerPrefs.Save or
            // when the application quits.
            PlayerPrefs.Save();
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += dt) Frame(dt);
        }

        /// <summary>Runs frames until the condition holds; false if it did not within the time.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds, float dt = 1f / 60f)
        {
            for (float t = 0f; t < maxSeconds; t += dt)
            {
                if (condition()) return true;
                Frame(dt);
            }
            return condition();
        }

        /// <summary>Creates objects as a scene load does: no Awake until all are built and their
        /// empty serialized references hold placeholders, then Awake / OnEnable on the active ones.</summary>
        public static void BuildScene(Action build)
        {
            int first = _objects.Count;
            deferLifecycle++;
            try
            {
                build();
                // what the host filled itself (and then maybe emptied again) is left as it is
                foreach (GameObject go in _objects.GetRange(first, _objects.Count - first))
                    if (!go.destroyed && !_filled.Contains(go)) FillObject(go, new List<Type>(), false);
            }
            finally { deferLifecycle--; _filled.Clear(); }
            foreach (GameObject go in _objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) RefreshTree(go);
        }

        /// <summary>A prefab: an object tree that is never awoken nor found, only instantiated.</summary>
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go.assetRoot = true;
            return go;
        }

        /// <summary>Gives the empty serialized references of a tree blank placeholders.</summary>
        public static void Fill(GameObject root)
        {
            deferLifecycle++;
            try { FillObject(root, new List<Type>(), true); }
            finally { deferLifecycle--; }
            RefreshTree(root);
        }

        /// <summary>What Resources.Load(path) gives: a prefab (its component for a component type) or an asset.</summary>
        public static void RegisterResource(string path, Object asset) { Resources.Register(path, asset); }

        /// <summary>Drops every object, timer, tween and contact, the readied banner, and the host's NotFilled, and sets the clock to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            _objects.Clear();
            _scripts.Clear();
            _invokes.Clear();
            _coroutines.Clear();
            _destroys.Clear();
            _filled.Clear();
            NotFilled.Clear();
            _pendingScene = -1;
            _pendingOp = null;
            _fixedAccum = 0f;
            CurrentScene = -1;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = Time.fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            DG.Tweening.DOTween.Clear();
            Physics2DWorld.Clear();
            Resources.Clear();
            UnityEngine.Advertisements.Advertisement.StandInClear();
            Logs.Clear();
            Errors.Clear();
        }

        // ---------------------------------------------------------------- objects and lifecycle

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in _objects.ToArray())
                if (!go.destroyed) yield return go;
        }

        internal static void RefreshTree(GameObject go)
        {
            if (deferLifecycle > 0 || go == null) return;
            foreach (Component c in go.components.ToArray()) Sync(c);
            foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        /// <summary>Brings one script's Awake / OnEnable / OnDisable up to its object's state.</summary>
        internal static void Sync(Component c)
        {
            if (deferLifecycle > 0 || c.destroyed || c.go == null || !(c is MonoBehaviour mb)) return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                _scripts.Add(mb);
                Call(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.go.activeInHierarchy;
            }
            bool should = active && mb.enabledFlag;
            if (should && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!should && mb.enableCalled)
            {
                mb.enableCalled = false;
                if (!active) StopCoroutines(mb);
                Call(mb, "OnDisable");
            }
        }

        static void StartPass()
        {
            foreach (MonoBehaviour mb in _scripts.ToArray())
            {
                if (mb.destroyed || !mb.enableCalled || mb.started) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in _scripts.ToArray())
                if (!mb.destroyed && mb.enableCalled && mb.started) Call(mb, method, null, false);
        }

        internal static object Call(MonoBehaviour mb, string method, params object[] args) { return Call(mb, method, args, false); }

        /// <summary>Finds a message method by name on the most-derived class, whatever its access, and
        /// calls it; an exception is logged and the loop carries on, as in Unity.</summary>
        internal static object Call(MonoBehaviour mb, string method, object[] args, bool mustExist)
        {
            int argc = args == null ? 0 : args.Length;
            MethodInfo m = FindMethod(mb.GetType(), method, argc);
            if (m == null)
            {
                if (mustExist) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return null;
            }
            try { return m.Invoke(mb, argc == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        static MethodInfo FindMethod(Type type, string method, int argc)
        {
            string key = type.FullName + ":" + method + ":" + argc;
            if (_methods.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length == argc) { found = m; break; }
            return _methods[key] = found;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            _destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in _destroys.ToArray())
            {
                if (d.Value > Time.time) continue;
                _destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                DisableTree(go);
                DestroyTree(go);
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) EndScript(mb);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Call(mb, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray()) DisableTree(child.gameObject);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) EndScript(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
        }

        static void EndScript(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
            CancelInvokes(mb, null);
            StopCoroutines(mb);
            if (mb.awoken) Call(mb, "OnDestroy");
        }

        // ---------------------------------------------------------------- Invoke and coroutines

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
        {
            if (FindMethod(mb.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            _invokes.Add(new Invocation { target = mb, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            _invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return _invokes.Exists(i => i.target == (object)mb && (method == null || i.method == method));
        }

        /// <summary>Calls what is due in time order; a repeat shorter than the frame catches up
        /// within the frame, as in Unity.</summary>
        static void RunInvokes()
        {
            for (int calls = 0; calls < 10000; calls++)
            {
                Invocation next = null;
                foreach (Invocation i in _invokes)
                    if (i.due <= Time.time && (next == null || i.due < next.due)) next = i;
                if (next == null) return;
                if (next.target.destroyed) { _invokes.Remove(next); continue; }
                if (next.repeat <= 0f) _invokes.Remove(next);
                else next.due += next.repeat;
                Call(next.target, next.method);
            }
        }

        internal static void StartCoroutine(Coroutine co)
        {
            co.Step();
            if (!co.done) _coroutines.Add(co);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in _coroutines)
                if (co.owner == (object)mb) co.done = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                if (co.done || co.atEndOfFrame != endOfFrame || !co.Ready) continue;
                co.Step();
            }
            _coroutines.RemoveAll(c => c.done);
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestScene(int index, AsyncOperation op)
        {
            _pendingScene = index;
            _pendingOp = op;
        }

        static void LoadPendingScene()
        {
            if (_pendingScene < 0) return;
            // Unlike Unity, where progress follows the actual load, an async load here takes a
            // fixed number of frames whatever the scene holds. Progress goes 0.3, 0.6 and then 0.9
            // on three frames, and the scene loads on the fourth.
            if (_pendingOp != null && _pendingOp.progress < 0.9f)
            {
                _pendingOp.progress = Math.Min(0.9f, _pendingOp.progress + 0.3f);
                return;
            }
            int index = _pendingScene;
            AsyncOperation op = _pendingOp;
            _pendingScene = -1;
            _pendingOp = null;
            foreach (GameObject go in LiveObjects())
                if (go.transform.parent == null && !go.isAssetTree && !go.dontDestroyOnLoad) DestroyNow(go);
            CurrentScene = index;
            if (SceneBuilder == null) Debug.LogError("Scene " + index + " couldn't be loaded: the host builds no scenes.");
            else BuildScene(() => SceneBuilder(index));
            if (op != null)
            {
                op.progress = 1f;
                op.isDone = true;
            }
        }

        // ---------------------------------------------------------------- placeholders

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                GameObject go = NewPrefab(name);
                go.activeSelfFlag = false;
                Component c = type == typeof(GameObject) ? null : go.AddComponent(type);
                FillObject(go, new List<Type>(), true);
                return (Object)c ?? go;
            }
            if (type == typeof(Object) || type == typeof(TextAsset) || type.IsAbstract) return null;
            return Blank(type, name);
        }

        static Object Blank(Type type, string name)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        static void FillObject(GameObject go, List<Type> filling, bool children)
        {
            // the children from before: the placeholders made below are filled where they are made
            Transform[] before = go.transform.children.ToArray();
            _filled.Add(go);
            foreach (Component c in go.components.ToArray())
                if (!(c is Transform) && !NotFilled.Contains(c.GetType())) FillFields(c, Cloner.Fields(c.GetType()), go, filling, 0);
            if (children)
                foreach (Transform child in before) FillObject(child.gameObject, filling, true);
        }

        static void FillFields(object target, FieldInfo[] fields, GameObject owner, List<Type> filling, int depth)
        {
            foreach (FieldInfo f in fields)
            {
                if (!Cloner.IsSerialized(f, false)) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(target);
                if (v != null)
                {
                    if (!(v is Object) && IsSerializableClass(ft) && depth < 6)
                        FillFields(v, ft.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), owner, filling, depth + 1);
                    continue;
                }
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(target, ChildPlaceholder(owner, f.Name, ft, filling));
                else if (IsSerializableClass(ft) && depth < 6)
                {
                    object n = Activator.CreateInstance(ft, true);
                    f.SetValue(target, n);
                    FillFields(n, ft.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), owner, filling, depth + 1);
                }
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        /// <summary>Placeholders hold placeholders this many levels down, no further.</summary>
        const int MaxPlaceholderDepth = 4;

        static Object ChildPlaceholder(GameObject owner, string fieldName, Type type, List<Type> filling)
        {
            if (filling.Contains(type)) return null;
            if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform))
            {
                var go = new GameObject(fieldName);
                go.transform.SetParent(owner.transform, false);
                if (type == typeof(GameObject)) return go;
                return type == typeof(RectTransform) ? go.AddComponent<RectTransform>() : go.transform;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)
                    || filling.Count >= MaxPlaceholderDepth) return null;
                var go = new GameObject(fieldName);
                // a template or prefab field points at an asset, not at a live scene object
                if (fieldName.Contains("Tpl") || fieldName.Contains("Template") || fieldName.Contains("Prefab")) go.assetRoot = true;
                else go.transform.SetParent(owner.transform, false);
                Component c = go.AddComponent(type);
                filling.Add(type);
                FillObject(go, filling, true);
                filling.Remove(type);
                return c;
            }
            return type.IsAbstract ? null : Blank(type, fieldName);
        }

        // ---------------------------------------------------------------- logging

        internal static void Log(LogType type, object message)
        {
            var ex = message as Exception;
            string text = ex != null ? ex.GetType().Name + ": " + ex.Message : (message == null ? "Null" : message.ToString());
            Logs.Add(type + ": " + text);
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
                Errors.Add(ex != null ? text + "\n" + ex.StackTrace : text);
            if (Echo) Console.WriteLine("[" + type + "] " + (ex != null ? text + "\n" + ex.StackTrace : text));
            if (_logging) return;
            _logging = true;
            try { Application.RaiseLog(text, ex?.StackTrace ?? "", type); }
            finally { _logging = false; }
        }
    }
}
