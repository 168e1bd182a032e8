// Stand-in for the game engine's services (UnityEngine): time, log, application, saved prefs, input, screen and camera, animator, 2D physics, renderers, scenes and events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFrame;
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get { return Host.FrameTime * timeScale; } }
        public static float unscaledDeltaTime { get { return Host.FrameTime; } }
        /// <summary>
        /// The setter ignores its value and the getter returns the host's frame time, unlike Unity,
        /// where fixedDeltaTime can be set, defaults to 0.02 seconds and is independent of frame
        /// rate.
        /// </summary>
        public static float fixedDeltaTime { get { return Host.FrameTime; } set { } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            inFrame = true;
            frameCount++;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Host.LogError("Error: " + message); }
        public static void LogException(Exception exception) { Host.LogError("Exception: " + exception); }
    }

    public static class Application
    {
        // A setting moves it: the environment variable GAME_DATA_PATH, or the host's own DataPath.
        public static string DataPath;

        public static string persistentDataPath
        {
            get
            {
                string path = DataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "shooter");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { Host.QuitRequested = true; }
    }

    // Saved in persistentDataPath by Save and read back at the first use of the next run.
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> _values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return _values;
            }
        }

        internal static void Forget() { _values = null; }

        private static void Set<T>(string key, T value) { Values[key] = JsonSerializer.SerializeToElement(value); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    public enum KeyCode
    {
        None,
        Escape,
        Return,
        Space
    }

    // The player's input: the host sets it through the Set/Press members for the next frame.
    public static class Input
    {
        private static readonly HashSet<string> ButtonsDown = new HashSet<string>();
        private static readonly HashSet<string> ButtonsUp = new HashSet<string>();
        private static readonly HashSet<string> ButtonsHeld = new HashSet<string>();
        private static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        private static readonly bool[] MouseHeld = new bool[3];
        private static readonly bool[] MouseDown = new bool[3];
        private static readonly bool[] MouseUp = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; } = new Vector3(0, -1, 0);

        public static bool GetButtonDown(string buttonName) { return ButtonsDown.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return ButtonsUp.Contains(buttonName); }
        public static bool GetButton(string buttonName) { return ButtonsHeld.Contains(buttonName); }
        public static float GetAxis(string axisName) { return Axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return MouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return MouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return MouseUp[button]; }

        public static void PressButton(string buttonName) { ButtonsDown.Add(buttonName); ButtonsHeld.Add(buttonName); }
        public static void ReleaseButton(string buttonName) { ButtonsHeld.Remove(buttonName); ButtonsUp.Add(buttonName); }
        public static void PressKey(KeyCode key) { KeysDown.Add(key); }
        public static void SetAxis(string axisName, float value) { Axes[axisName] = value; }

        public static void SetMouseButton(int button, bool held, Vector3 position)
        {
            mousePosition = position;
            if (held && !MouseHeld[button]) MouseDown[button] = true;
            if (!held && MouseHeld[button]) MouseUp[button] = true;
            MouseHeld[button] = held;
        }

        internal static void EndFrame()
        {
            ButtonsDown.Clear();
            ButtonsUp.Clear();
            KeysDown.Clear();
            Array.Clear(MouseDown, 0, 3);
            Array.Clear(MouseUp, 0, 3);
        }

        internal static void Reset()
        {
            EndFrame();
            ButtonsHeld.Clear();
            Axes.Clear();
            Array.Clear(MouseHeld, 0, 3);
            acceleration = new Vector3(0, -1, 0);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which vibrates the device on supported mobile
        /// platforms.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// The Gizmos draw calls do nothing here, unlike Unity, which draws these shapes in the
        /// editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and returns the text unchanged, unlike Unity, which draws an editable text
        /// area and returns the text the user has edited.
        /// </summary>
        public static string TextArea(Rect position, string text) { return text; }
    }

    // An orthographic camera; with none tagged MainCamera in the scene, Camera.main is one at the origin.
    public class Camera : Behaviour
    {
        private static Camera _default;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                // If no enabled camera is tagged MainCamera, this stub builds and keeps a default
                // camera at z = -10, unlike Unity, which returns null.
                Camera found = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera") && c.enabled);
                if (found != null) return found;
                if (_default == null)
                {
                    _default = GameObject.CreatePrefab("Main Camera").AddComponent<Camera>();
                    _default.transform.position = new Vector3(0, 0, -10);
                }
                return _default;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }
        private Vector2 WorldSize { get { return new Vector2(2 * orthographicSize * aspect, 2 * orthographicSize); } }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * WorldSize.x, c.y + (p.y - 0.5f) * WorldSize.y, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / WorldSize.x + 0.5f, (p.y - c.y) / WorldSize.y + 0.5f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    // Keeps its parameters; clips and their events are assets, so the host sends those event messages itself.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        private Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        private List<string> _triggers = new List<string>();

        public void SetBool(string name, bool value) { _bools[name] = value; }
        public bool GetBool(string name) { return _bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { if (!_triggers.Contains(name)) _triggers.Add(name); }
        public void ResetTrigger(string name) { _triggers.Remove(name); }

        // The host's view: whether a trigger is set, consumed as a clip would consume it.
        public bool ConsumeTrigger(string name) { return _triggers.Remove(name); }
        public bool IsTriggerSet(string name) { return _triggers.Contains(name); }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    // Moves its object by its velocity every frame; plain: no gravity unless gravityScale is set.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.fixedDeltaTime / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        /// <summary>
        /// Defaults to true here, unlike Unity, where a new Collider2D is not a trigger.
        /// </summary>
        public bool isTrigger = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + (Vector3)offset, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0));
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public struct LayerMask
    {
        // The project's layer names; the host adds its own.
        public static readonly Dictionary<int, string> Names = new Dictionary<int, string> { { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" } };

        public static string LayerToName(int layer) { return Names.TryGetValue(layer, out string n) ? n : ""; }
        /// <summary>
        /// An unknown name gives 0 (the Default layer) in this stub, unlike Unity, which returns
        /// -1.
        /// </summary>
        public static int NameToLayer(string name) { return Names.FirstOrDefault(p => p.Value == name).Key; }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();
        public static Vector2 gravity = new Vector2(0, -9.81f);

        private static List<Collider2D> ActiveColliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).OrderBy(c => c.gameObject.order).ToList();
        }

        // One physics step: bodies move, then overlapping colliders raise the trigger messages on both sides.
        internal static void Simulate()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity += gravity * body.gravityScale * Time.fixedDeltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            List<Collider2D> colliders = ActiveColliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].bounds.Intersects(colliders[j].bounds))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
                Notify(pair, Touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in Touching.Where(p => !now.Contains(p)).ToList())
                Notify(pair, "OnTriggerExit2D");
            Touching.Clear();
            Touching.UnionWith(now);
        }

        private static void Notify((Collider2D a, Collider2D b) pair, string message)
        {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        private static void Send(Collider2D to, Collider2D other, string message)
        {
            if (to == null || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (b.enabled && !b.destroyed) Messages.Call(b, message, other);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in ActiveColliders())
            {
                Bounds b = c.bounds;
                float tMin = 0, tMax = float.MaxValue;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref tMin, ref tMax) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref tMin, ref tMax)) continue;
                // Only the collider, point and distance are filled in. The normal and the other
                // fields that Unity's RaycastHit2D carries are missing here.
                hits.Add(new RaycastHit2D { collider = c, distance = tMin, point = origin + d * tMin });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        private static bool Slab(float o, float d, float min, float max, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            tMin = Math.Max(tMin, Math.Min(t1, t2));
            tMax = Math.Min(tMax, Math.Max(t1, t2));
            return tMin <= tMax;
        }
    }

    // Art is an engine asset: a blank placeholder with a name.
    public class Sprite : Object
    {
        public Sprite() { }
        public Sprite(string name) { this.name = name; }
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// The size is ignored and no pixel data exists, unlike Unity, which allocates a texture of
        /// that width and height.
        /// </summary>
        public Texture2D(int width, int height) { }
        public Texture2D(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    // Fetches a URL with a real HTTP GET; a coroutine that yields it waits until it is done.
    // A setting sends a host's requests elsewhere: the environment variable GAME_HOSTS, e.g.
    // "levels-api.example=127.0.0.1:5080" (several mappings separated by ';').
    public class WWW
    {
        private readonly Task<string> _request;

        public WWW(string url)
        {
            var uri = new UriBuilder(url);
            foreach (string mapping in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] hostAndTarget = mapping.Split('=');
                if (hostAndTarget[0].Trim() != uri.Host) continue;
                var target = new Uri("http://" + hostAndTarget[1].Trim());
                uri.Host = target.Host;
                uri.Port = target.Port;
            }
            _request = Task.Run(() => new HttpClient().GetStringAsync(uri.Uri));
        }

        public bool isDone { get { return _request.IsCompleted; } }
        public string error { get { return _request.IsFaulted ? _request.Exception.GetBaseException().Message : null; } }
        public string text { get { return _request.IsCompletedSuccessfully ? _request.Result : ""; } }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { _calls.Add(call); }
        public void RemoveListener(UnityAction call) { _calls.Remove(call); }
        public override void RemoveAllListeners() { _calls.Clear(); }
        public void Invoke() { foreach (UnityAction call in _calls.ToList()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { _calls.Remove(call); }
        public override void RemoveAllListeners() { _calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in _calls.ToList()) call(arg0); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Loads at the start of the next frame, as the engine does.
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Host.CurrentScene }; }

        internal static void RaiseLoaded(string name)
        {
            // Always reports LoadSceneMode.Single, which matches Unity for LoadScene(string),
            // since that call loads a single scene.
            sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Assertions
{
    // Imported by the game but none of it is used.
    internal static class Assert
    {
    }
}
