// Stand-in for the game engine's player loop: the host builds scenes, advances frames and reads what happened through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // The fixed length of a frame, in seconds of game time (before timeScale).
        public const float FrameTime = 0.02f;

        private static readonly List<GameObject> AllObjects = new List<GameObject>();
        private static readonly List<(Object obj, float due)> Destroys = new List<(Object, float)>();
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static long _order;
        private static int _buildDepth;
        private static string _sceneToLoad;

        public static readonly List<string> Errors = new List<string>();
        public static string CurrentScene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }

        internal class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal float due;
            internal float repeat;
        }

        internal static long NextOrder() { return ++_order; }
        internal static void Register(GameObject go) { AllObjects.Add(go); }
        internal static IEnumerable<GameObject> SceneObjects() { return AllObjects.Where(g => g.inScene).ToList(); }

        // Registers a scene that SceneManager.LoadScene can load: the builder makes the objects the scene holds.
        public static void RegisterScene(string name, Action build) { Scenes[name] = build; }

        // Builds objects as a scene does: their fields are set before any of them wakes.
        public static void Build(Action build)
        {
            _buildDepth++;
            try { build(); }
            finally { _buildDepth--; }
            if (_buildDepth == 0) WakeAll();
        }

        // Ends everything, as when the program stops; the next run reads the saved prefs again.
        public static void Restart()
        {
            foreach (GameObject go in AllObjects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go, true);
            AllObjects.Clear();
            Destroys.Clear();
            Scenes.Clear();
            Errors.Clear();
            _sceneToLoad = null;
            CurrentScene = "";
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Forget();
            EventSystems.EventSystem.current = null;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void RunFor(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-5f && !QuitRequested) Frame();
        }

        // Runs frames until the condition holds; false when it did not within maxFrames.
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                if (QuitRequested) return false;
                Frame();
            }
            return condition();
        }

        private static void Frame()
        {
            Time.BeginFrame();
            try { RunFrame(); }
            finally { Time.inFrame = false; }
        }

        private static void RunFrame()
        {
            if (_sceneToLoad != null) LoadNow();
            WakeAll();
            StartAll();
            if (Time.timeScale > 0)
            {
                // Each frame here runs FixedUpdate once and one physics step whenever timeScale is
                // above zero; Unity runs FixedUpdate zero or more times per frame, as many as the
                // fixed timestep fits into the time elapsed.
                foreach (MonoBehaviour b in Running()) if (Alive(b)) Messages.Call(b, "FixedUpdate");
                Physics2D.Simulate();
                ResumeCoroutines(true);
            }
            foreach (MonoBehaviour b in Running()) if (Alive(b)) Messages.Call(b, "Update");
            ResumeCoroutines(false);
            RunInvocations();
            foreach (MonoBehaviour b in Running()) if (Alive(b)) Messages.Call(b, "LateUpdate");
            RunDestroys();
            Input.EndFrame();
        }

        private static bool Alive(MonoBehaviour b) { return !b.destroyed && b.isActiveAndEnabled && b.gameObject.inScene; }

        // The behaviours on the active objects of the scene, in the order the objects were made.
        private static List<MonoBehaviour> SceneBehaviours()
        {
            return AllObjects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        private static List<MonoBehaviour> Running()
        {
            return SceneBehaviours().Where(b => b.started && b.enabled).ToList();
        }

        internal static void Added(MonoBehaviour b)
        {
            // A behaviour added outside a frame and outside Build is not woken here, so its Awake
            // waits for the next Build or frame; Unity calls Awake inside AddComponent on an
            // active object.
            if (_buildDepth == 0 && Time.inFrame && b.gameObject.inScene && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void Activated(GameObject go)
        {
            if (_buildDepth > 0 || !go.inScene || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.ActiveBehaviours()) Wake(b);
        }

        private static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Call(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Messages.Call(b, "OnEnable");
            }
        }

        private static void WakeAll()
        {
            bool more = true;
            while (more)
            {
                more = false;
                foreach (MonoBehaviour b in SceneBehaviours())
                    if (!b.awoken || (b.enabled && !b.onEnableCalled)) { Wake(b); more = true; }
            }
        }

        private static void StartAll()
        {
            bool more = true;
            while (more)
            {
                more = false;
                foreach (MonoBehaviour b in SceneBehaviours())
                {
                    if (!b.awoken || b.started || !b.isActiveAndEnabled) continue;
                    b.started = true;
                    more = true;
                    Messages.Call(b, "Start");
                }
                if (more) WakeAll();
            }
        }

        private static void ResumeCoroutines(bool fixedStep)
        {
            foreach (MonoBehaviour b in SceneBehaviours())
                foreach (Coroutine c in b.coroutines.ToList())
                    if (!b.destroyed && b.gameObject.activeInHierarchy && c.Ready(fixedStep)) c.Advance();
        }

        internal static void AddInvocation(MonoBehaviour b, string method, float time, float repeat)
        {
            b.invocations.Add(new Invocation { target = b, method = method, due = Time.time + time, repeat = repeat });
        }

        private static void RunInvocations()
        {
            foreach (GameObject go in AllObjects.ToList())
            {
                if (!go.inScene) continue;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    foreach (Invocation invocation in b.invocations.ToList())
                    {
                        if (b.destroyed || invocation.due > Time.time + 1e-5f || !b.invocations.Contains(invocation)) continue;
                        if (invocation.repeat < 0) b.invocations.Remove(invocation);
                        else invocation.due += Math.Max(invocation.repeat, FrameTime);
                        MethodInfo m = Messages.Find(b.GetType(), invocation.method, 0);
                        if (m == null) Debug.LogError("Invoke: " + invocation.method + " not found on " + b.GetType().Name);
                        else Messages.Invoke(b, m, new object[0]);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            Destroys.Add((obj, Time.time + t));
        }

        private static void RunDestroys()
        {
            foreach (var d in Destroys.ToList())
            {
                if (d.due > Time.time + 1e-5f) continue;
                Destroys.Remove(d);
                if (d.obj is GameObject go) DestroyNow(go, true);
                else if (d.obj is Component c && !c.destroyed) DestroyComponent(c);
                else d.obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b) Ended(b, true);
            c.owner.components.Remove(c);
            c.destroyed = true;
        }

        private static void Ended(MonoBehaviour b, bool messages)
        {
            if (messages && b.onEnableCalled) { b.onEnableCalled = false; Messages.Call(b, "OnDisable"); }
            if (messages && b.awoken) Messages.Call(b, "OnDestroy");
            b.StopAllCoroutines();
            b.invocations.Clear();
        }

        private static void DestroyNow(GameObject go, bool messages)
        {
            if (go.destroyed) return;
            foreach (GameObject g in go.Subtree().Reverse().ToList())
            {
                bool inScene = g.inScene;
                foreach (Component c in g.components.ToList())
                {
                    if (c is MonoBehaviour b) Ended(b, messages && inScene);
                    c.destroyed = true;
                }
            }
            foreach (GameObject g in go.Subtree().ToList())
            {
                g.destroyed = true;
                AllObjects.Remove(g);
            }
            Transform parent = go.transform.parent;
            if (parent != null) parent.children.Remove(go.transform);
        }

        internal static void RequestLoad(string name)
        {
            // An unregistered scene throws ArgumentException here; Unity logs an error and loads
            // nothing.
            if (!Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been registered by the host");
            _sceneToLoad = name;
        }

        private static void LoadNow()
        {
            string name = _sceneToLoad;
            _sceneToLoad = null;
            foreach (GameObject go in AllObjects.Where(g => g.inScene && g.transform.parent == null && !g.keptOnLoad).ToList())
                DestroyNow(go, true);
            Destroys.RemoveAll(d => d.obj.destroyed);
            CurrentScene = name;
            _buildDepth++;
            try { Scenes[name](); }
            finally { _buildDepth--; }
            WakeAll();
            SceneManager.RaiseLoaded(name);
        }

        internal static void LogError(string message)
        {
            Errors.Add(message);
            Console.Error.WriteLine(message);
        }
    }

    // Copies a game object with its children and components, as Object.Instantiate does.
    internal static class Cloner
    {
        private static readonly Assembly Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            Host.Build(() =>
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                place?.Invoke(copy.transform);
            });
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfFlag = source.activeSelfFlag;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform ft)
            {
                var tt = (Transform)to;
                tt.localPosition = ft.localPosition;
                tt.localRotation = ft.localRotation;
                tt.localScale = ft.localScale;
                if (ft is RectTransform fr && tt is RectTransform tr) { tr.anchoredPosition = fr.anchoredPosition; tr.sizeDelta = fr.sizeDelta; }
                return;
            }
            if (to is Behaviour tb && from is Behaviour fb) tb.enabled = fb.enabled;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        // What the engine keeps of a field when it copies: the engine's own components keep everything.
        private static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.DeclaringType.Assembly == Engine) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);
        }

        private static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            // Types marked Serializable pass this test, so a public Dictionary field is copied on
            // Instantiate in this stub, though Unity does not serialize dictionaries.
            return t.Assembly == Engine || t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            // Delegates inside nested objects are copied and rebound to cloned targets here; Unity
            // keeps no plain delegates when it copies.
            if (value is Delegate d) return d.Target != null && map.TryGetValue(d.Target, out object target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
            Type t = value.GetType();
            if (value is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                return na;
            }
            if (value is IList list && t.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object item in list) nl.Add(Copy(item, map));
                return nl;
            }
            if (value is IDictionary dict)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) nd[e.Key] = Copy(e.Value, map);
                return nd;
            }
            if (t.IsValueType && t.Assembly != Engine) return value;
            object copy = t.IsValueType ? value : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            // Every field of a nested object is copied, private and NonSerialized ones included;
            // Unity copies only the fields it serializes.
            for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, Copy(f.GetValue(value), map));
            return copy;
        }
    }
}
