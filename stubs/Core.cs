// Stand-in of the Unity engine (plain, no rendering): objects, components, transforms, the frame loop, coroutines,
// scenes, Time, Input, PlayerPrefs and Application, computed for real so that the scripts in src/ run; the host
// (tests, example/) drives it through the static class Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool destroyPending;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Gives the bare type name, as in "Crate (GameObject)". Unity prints the full type name
        /// with its namespace, as in "Crate (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Clone(source, position, rotation);
            if (original is GameObject) return copy;
            return copy.GetComponents<Component>()[Array.IndexOf(source.GetComponents<Component>(), original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !obj.destroyPending)
            {
                obj.destroyPending = true;
                Engine.toDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            // Marking a child object makes its whole root hierarchy survive scene loads in this
            // stub. Unity applies DontDestroyOnLoad only to root objects, or to components on
            // them, and only warns for a child.
            go.transform.root.gameObject.keptAcrossLoads = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool keptAcrossLoads;

        /// <summary>
        /// Any string is accepted as a tag in this stub. Unity throws when a script sets a tag that
        /// is not defined in the project's tag settings.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Engine.makingAssets) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Attach(new Transform());
            if (!asset) Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !isAsset && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        internal void Attach(Component c)
        {
            c.owner = this;
            c.name = name;
            if (c is Transform && components.Count > 0)
            {
                Transform old = transform;
                ((Transform)c).CopyFrom(old);
                components[0] = c;
                old.destroyed = true;
            }
            else components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            List<GameObject> hierarchy = Hierarchy();
            bool[] before = hierarchy.Select(g => g.activeInHierarchy).ToArray();
            activeSelfValue = value;
            for (int i = 0; i < hierarchy.Count; i++)
            {
                if (before[i] == hierarchy[i].activeInHierarchy) continue;
                foreach (Component c in hierarchy[i].components.ToArray())
                {
                    if (value) Engine.Activate(c);
                    else Engine.Deactivate(c, true);
                }
            }
        }

        internal List<GameObject> Hierarchy()
        {
            List<GameObject> list = new List<GameObject> { this };
            foreach (Transform child in transform.children) list.AddRange(child.gameObject.Hierarchy());
            return list;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go.name == name || (name.Contains("/") && go.PathName().EndsWith(name))) return go;
            }
            return null;
        }

        string PathName() { return transform.parent is null ? name : transform.parent.gameObject.PathName() + "/" + name; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// This stub searches the parents whether or not they are active. Unity's
        /// GetComponentInParent without arguments skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // Calls a method by name on every script of this object, as the engine's messages do (physics, animation events).
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // A method name that no script defines is skipped silently in this stub. Unity's
            // SendMessage, by default, logs an error when no receiver is found.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public override string name { get { return owner is null ? base.name : owner.name; } set { if (owner is null) base.name = value; else owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue) return;
                if (!value) Engine.Deactivate(this, false);
                enabledValue = value;
                if (value) Engine.Activate(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// This stub starts the routine even on an inactive object. Unity refuses and logs an error
        /// saying the coroutine could not be started because the game object is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        // Invoke is not used by the scripts, so there is nothing to cancel.
        public void CancelInvoke() { }

        public static void print(object message) { Debug.Log(message); }
    }

    public static class Debug
    {
        /// <summary>
        /// The text is appended to Engine.log instead of a console. Because Convert.ToString is
        /// used, a null message is stored as an empty string, where Unity prints "Null".
        /// </summary>
        public static void Log(object message) { Engine.log.Add(Convert.ToString(message)); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localRotation = other.localRotation;
            localScale = other.localScale;
            parentValue = other.parentValue;
            if (!(parentValue is null)) parentValue.children[parentValue.children.IndexOf(other)] = this;
            children.AddRange(other.children);
            foreach (Transform child in children) child.parentValue = this;
        }

        public Transform parent { get { return parentValue; } set { SetParent(value); } }

        public Transform root { get { return parentValue is null ? this : parentValue.root; } }

        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            Vector3 s = lossyScale;
            if (!(parentValue is null)) parentValue.children.Remove(this);
            parentValue = newParent;
            if (!(newParent is null)) newParent.children.Add(this);
            position = p;
            rotation = r;
            Vector3 ps = newParent is null ? Vector3.one : newParent.lossyScale;
            localScale = new Vector3(Divide(s.x, ps.x), Divide(s.y, ps.y), Divide(s.z, ps.z));
        }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

        Vector3 LocalToParent(Vector3 p) { return localPosition + localRotation * Vector3.Scale(localScale, p); }

        Vector3 ParentToLocal(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(q.x, localScale.x), Divide(q.y, localScale.y), Divide(q.z, localScale.z));
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = LocalToParent(p);
            return parentValue is null ? q : parentValue.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            return ParentToLocal(parentValue is null ? p : parentValue.InverseTransformPoint(p));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public Vector3 position
        {
            get { return parentValue is null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue is null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue is null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue is null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentValue is null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    // A UI object's transform; its position is in screen pixels, as on an overlay canvas, with the pivot at its centre.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 30f);

        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }

        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }

        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
            corners[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
            corners[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
            corners[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        /// <summary>
        /// Reads 0.9 from the moment the load is requested until the scene switches, then 1.
        /// Unity's value climbs from 0 toward 0.9 while the scene loads.
        /// </summary>
        public float progress { get { return done ? 1f : 0.9f; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        int waitFrame;
        float waitUntil;
        Coroutine waitFor;
        AsyncOperation waitLoad;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (waitFor != null) return waitFor.done;
                if (waitLoad != null) return waitLoad.done;
                return Time.frameCount > waitFrame && Time.time >= waitUntil;
            }
        }

        // Runs the routine up to its next yield and records what it waits for.
        internal void Advance()
        {
            waitFor = null;
            waitLoad = null;
            waitUntil = 0f;
            while (stack.Count > 0)
            {
                bool more;
                try { more = stack.Peek().MoveNext(); }
                catch (Exception e) { Engine.Report(owner, e); more = false; stack.Clear(); }
                if (!more)
                {
                    if (stack.Count > 0) stack.Pop();
                    continue;
                }
                object y = stack.Peek().Current;
                waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                else if (y is Coroutine c) waitFor = c;
                else if (y is AsyncOperation a) waitLoad = a;
                else if (y is IEnumerator e)
                {
                    stack.Push(e);
                    continue;
                }
                return;
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }

    public static class Time
    {
        internal static bool inFixedStep;
        internal static float frameDelta;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        public static float timeScale = 1f;
        /// <summary>
        /// Advances by Engine.frameTime on each simulated frame, not by the wall clock as in Unity.
        /// </summary>
        public static float realtimeSinceStartup;
        public static float unscaledDeltaTime;
        public static int frameCount;

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
    }

    public enum KeyCode
    {
        None, A, D, E, Delete, Escape, F1, F2, F3, F4, F5, F6, F7, Joystick1Button0, Joystick1Button2, Joystick1Button4,
        JoystickButton0, JoystickButton1, JoystickButton2, LeftArrow, RightArrow, UpArrow, DownArrow, Return, Space, W, S
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseAfterFrame = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3];
        static readonly bool[] mouseDown = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0 || mouseDown.Any(b => b); } }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        /// <summary>
        /// Returns the last value the host passed to SetAxis, with no smoothing. An axis that was
        /// never set gives 0, whereas Unity throws for an axis that is missing from its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        // Host: holds or releases a key from this frame on.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        // Host: presses a key for one frame.
        public static void PressKey(KeyCode key)
        {
            SetKey(key, true);
            releaseAfterFrame.Add(key);
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !mouseHeld[button]) mouseDown[button] = true;
            mouseHeld[button] = pressed;
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        // Host: the touches on the screen from this frame on. As on a touch screen, a touch that begins presses mouse
        // button 0 for that frame, and the button is released once no touch is left down.
        public static void SetTouches(params Touch[] list)
        {
            touchList = list;
            if (list.Any(t => t.phase == TouchPhase.Began)) SetMouseButton(0, true);
            else if (list.All(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)) SetMouseButton(0, false);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            Array.Clear(mouseDown, 0, mouseDown.Length);
            foreach (KeyCode key in releaseAfterFrame) if (held.Remove(key)) up.Add(key);
            releaseAfterFrame.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            releaseAfterFrame.Clear();
            Array.Clear(mouseHeld, 0, 3);
            Array.Clear(mouseDown, 0, 3);
            axes.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    // Stored for real as lines "key<TAB>type<TAB>value" in a file under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t');
                if (p.Length < 3) continue;
                string text = Uri.UnescapeDataString(p[2]);
                if (p[1] == "i") values[p[0]] = int.Parse(text);
                else if (p[1] == "f") values[p[0]] = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                else values[p[0]] = text;
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// Each SetInt, SetFloat, SetString, DeleteKey and DeleteAll writes the whole file at once.
        /// Unity keeps changes in memory until Save is called or the application quits normally.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
    }

    public static class Application
    {
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static bool quitRequested;

        public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }

        /// <summary>
        /// Only raises quitRequested, and frames keep running for as long as the host keeps
        /// stepping. A Unity player shuts down instead.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    // Host side: the scene list, the objects of the loaded scene and the frame loop.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static bool makingAssets;
        static readonly List<Behaviour> toWake = new List<Behaviour>();
        static int building;
        static float fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static float frameTime = 0.02f;
        public static readonly List<string> log = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static int activeScene = -1;
        public static readonly List<string> loadedScenes = new List<string>();
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingLoad;

        public static IEnumerable<GameObject> AllObjects { get { return objects.Where(g => !g.destroyed).ToArray(); } }

        // Drops every object, scene, key and time, and reads PlayerPrefs from the given folder.
        public static void Reset(string persistentDataPath = null)
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent is null) DestroyNow(go);
            objects.Clear();
            toDestroy.Clear();
            toWake.Clear();
            scenes.Clear();
            log.Clear();
            exceptions.Clear();
            loadedScenes.Clear();
            activeScene = pendingScene = -1;
            building = 0;
            Time.time = Time.realtimeSinceStartup = fixedTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Reset();
            if (persistentDataPath != null) Application.persistentDataPath = persistentDataPath;
            Application.quitRequested = false;
            Random.seed = 0;
            RenderingState.Reset();
            TestFairyUnity.TestFairy.Reset();
            PlayerPrefs.Load();
        }

        // Adds a scene to the build list; build creates its objects, as the scene file would.
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        // Creates objects and sets their fields before their Awake and OnEnable run, as a scene load does.
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
            {
                Behaviour[] list = toWake.ToArray();
                toWake.Clear();
                foreach (Behaviour b in list) Activate(b);
            }
        }

        // Creates a prefab: an object kept out of the scene, copied by Instantiate.
        public static GameObject Prefab(string name, Action<GameObject> setup = null)
        {
            GameObject go = new GameObject(name, true);
            bool was = makingAssets;
            makingAssets = true;
            try { setup?.Invoke(go); }
            finally { makingAssets = was; }
            return go;
        }

        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.keptAcrossLoads && go.transform.parent is null) DestroyNow(go);
            activeScene = index;
            loadedScenes.Add(scenes[index].name);
            Build(scenes[index].build);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
            Step(frames);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = frameTime;
            Time.realtimeSinceStartup += frameTime;
            Time.frameDelta = frameTime * Time.timeScale;
            Time.time += Time.frameDelta;
            RunStarts();
            fixedTime += Time.frameDelta;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    foreach (MonoBehaviour b in Running()) if (b.isActiveAndEnabled) Call(b, "FixedUpdate", null);
                    Physics2D.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
                RunStarts();
            }
            foreach (MonoBehaviour b in Running()) if (b.isActiveAndEnabled) Call(b, "Update", null);
            foreach (MonoBehaviour b in objects.ToArray().SelectMany(g => g.GetComponents<MonoBehaviour>()))
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (!c.done && c.Ready) c.Advance();
            foreach (MonoBehaviour b in Running()) if (b.isActiveAndEnabled) Call(b, "LateUpdate", null);
            EndFrame();
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
                .Where(b => b.enabled && b.started).ToArray();
        }

        static void RunStarts()
        {
            MonoBehaviour[] pending;
            while ((pending = objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
                .Where(b => b.enabled && b.awoken && !b.started).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour b in pending)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
        }

        static void EndFrame()
        {
            while (toDestroy.Count > 0)
            {
                Object[] list = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in list)
                {
                    if (o is GameObject go) DestroyNow(go);
                    else if (o is Component c && !c.destroyed)
                    {
                        DestroyComponent(c);
                        c.owner.components.Remove(c);
                    }
                }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadScene(index);
                if (pendingLoad != null) pendingLoad.done = true;
                pendingLoad = null;
            }
            Input.EndFrame();
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Deactivate(c, true);
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c, false);
            Transform parent = go.transform.parent;
            if (!(parent is null)) parent.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        // OnDisable runs once: an object being destroyed has had its components deactivated already.
        static void DestroyComponent(Component c, bool deactivate = true)
        {
            if (deactivate && c is Behaviour b && b.enabled && c.owner.activeInHierarchy) Deactivate(b, true);
            if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy", null);
            c.destroyed = true;
        }

        // A component whose object became active (or that was enabled or added): Awake once, then OnEnable.
        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.owner.isAsset || c.destroyed) return;
            if (building > 0)
            {
                if (!toWake.Contains(b)) toWake.Add(b);
                return;
            }
            if (!c.owner.activeInHierarchy) return;
            if (b is MonoBehaviour m && !m.awoken)
            {
                m.awoken = true;
                Call(m, "Awake", null);
            }
            if (b.enabled) Call(b, "OnEnable", null);
        }

        // A component whose object became inactive (or that was disabled): OnDisable; deactivating stops coroutines.
        internal static void Deactivate(Component c, bool objectGoesInactive)
        {
            if (!(c is Behaviour b) || !b.enabled || c.owner.isAsset) return;
            if (c is MonoBehaviour m && m.awoken) Call(m, "OnDisable", null);
            if (objectGoesInactive && c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        // Calls a message by name, whatever its access; a message that returns IEnumerator runs as a coroutine.
        internal static void Call(Component target, string method, object argument)
        {
            MethodInfo info;
            (Type, string) key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out info))
            {
                for (Type t = target.GetType(); t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(mi => mi.Name == method && mi.GetParameters().Length <= 1).OrderByDescending(mi => mi.GetParameters().Length).FirstOrDefault();
                methods[key] = info;
            }
            if (info == null) return;
            object[] args = info.GetParameters().Length == 1 ? new[] { argument } : new object[0];
            try
            {
                object result = info.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(target, e.InnerException); }
        }

        // As the engine does, an exception in a script is logged and the frame goes on.
        internal static void Report(Object source, Exception e)
        {
            exceptions.Add(e);
            log.Add("Exception in " + source + ": " + e);
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CloneTree(source, null, map);
                copy.transform.position = position;
                copy.transform.rotation = rotation;
                foreach (Object o in map.Values.ToArray()) if (o is Component c && !(c is Transform)) Remap(c, map);
            });
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent is null ? source.name + "(Clone)" : source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            Transform t = source.transform;
            if (t is RectTransform rt) copy.Attach(new RectTransform { sizeDelta = rt.sizeDelta });
            copy.transform.localPosition = t.localPosition;
            copy.transform.localRotation = t.localRotation;
            copy.transform.localScale = t.localScale;
            if (!(parent is null)) copy.transform.SetParent(parent);
            copy.transform.localPosition = t.localPosition;
            copy.transform.localRotation = t.localRotation;
            copy.transform.localScale = t.localScale;
            map[t] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = (Component)MemberwiseCopy(c);
                clone.destroyed = clone.destroyPending = false;
                if (clone is MonoBehaviour m)
                {
                    m.awoken = m.started = false;
                    m.coroutines = new List<Coroutine>();
                }
                copy.Attach(clone);
                map[c] = clone;
                Activate(clone);
            }
            foreach (Transform child in t.children.ToArray()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object MemberwiseCopy(object o) { return memberwiseClone.Invoke(o, null); }

        // References to objects inside the copied hierarchy point at their copies, as the engine does.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsArray && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(c) is Array a)
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                }
        }
    }

    public static partial class Physics2D
    {
        internal static void Step(float dt) { Simulate(dt); }
        static partial void Simulate(float dt);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    // The project's layers, as its tag and layer settings name them.
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "IgnoreCollision", "Box", "Animals" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            int i = Engine.activeScene;
            return new Scene { buildIndex = i, name = i >= 0 && i < Engine.scenes.Count ? Engine.scenes[i].name : "" };
        }

        // The scene switches at the end of the frame.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
            Engine.pendingLoad = new AsyncOperation();
            return Engine.pendingLoad;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName)); }

        public static void LoadScene(int sceneBuildIndex) { LoadSceneAsync(sceneBuildIndex); }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        static int IndexOf(string sceneName)
        {
            int i = Engine.scenes.FindIndex(s => s.name == sceneName);
            // A name that is not in the scene list throws here. Unity instead logs an error that
            // the scene is not in the build settings and loads nothing.
            if (i < 0) throw new ArgumentException("Scene '" + sceneName + "' is not in the build list");
            return i;
        }
    }
}
