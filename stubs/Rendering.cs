// Stand-in of the Unity engine (plain, no rendering): renderers, sprites, particles, lens flares, lines, text meshes,
// cameras, the screen, the animator, audio, Resources and JsonUtility; each holds and reports what is set on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    // An image asset; bounds (in units, around the pivot) is 1x1 unless the host sets it.
    public class Sprite : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public string sortingLayerName = "Default";

        internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); } }

        // The world box around the local box as the transform places it (position, rotation, lossy scale).
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                Vector3 lo = local.min, hi = local.max;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1f;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;

        internal override Bounds LocalBounds { get { return sprite != null ? sprite.bounds : base.LocalBounds; } }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index) positions.Add(Vector3.zero);
            positions[index] = position;
        }

        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    // No simulation: Emit counts particles (they do not die), Clear removes them; plays from the start, as by default.
    public class ParticleSystem : Component
    {
        bool playing = true;

        public Color startColor = Color.white;
        public float startSize = 1f;
        public int particleCount { get; private set; }
        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Emit(int count) { particleCount += Math.Max(0, count); }
        public void Clear() { particleCount = 0; }
    }

    public class LensFlare : Behaviour
    {
        public Color color = Color.white;
        public float brightness = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;

        // The first enabled camera of an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects)
                {
                    if (!go.activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera cam = go.GetComponents<Camera>().FirstOrDefault(c => c.enabled);
                    if (cam != null) return cam;
                }
                return null;
            }
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    // A 1920x1080 monitor at 60 Hz; in windowed mode currentResolution is the desktop's, as in Unity.
    public static class Screen
    {
        static readonly Resolution desktop = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        static readonly Resolution[] modes =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1366, height = 768, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            desktop,
        };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen = true;
        public static int sleepTimeout = -2;

        public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } }

        public static Resolution currentResolution
        {
            get { return fullScreen ? new Resolution { width = width, height = height, refreshRate = 60 } : desktop; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            SetResolution(1920, 1080, true);
            sleepTimeout = -2;
        }
    }

    public class Display
    {
        public static Display[] displays = { new Display() };
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;

        public int shortNameHash { get { return Animator.StringToHash(stateName ?? ""); } }

        // The state's name, or its path on the base layer.
        public bool IsName(string name) { return name == (stateName ?? "") || name == "Base Layer." + stateName; }
    }

    // No state machine: Play and CrossFade set the current state at once; parameters are held as set.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = "";

        public float speed = 1f;

        // FNV-1a over the UTF-8 bytes of the name, stable across runs.
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
                hash = (hash ^ b) * 16777619;
            return unchecked((int)hash);
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { state = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state }; }
    }

    // Sound data; the host sets length (seconds, default 1) and name.
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    // Plays by the clock: after Play it is playing until clip.length seconds of Time.time have passed, unless it loops.
    public class AudioSource : Behaviour
    {
        bool playing;
        float startTime;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying
        {
            get
            {
                if (playing && (clip == null || !isActiveAndEnabled || (!loop && Time.time - startTime >= clip.length))) playing = false;
                return playing;
            }
        }

        // A disabled source does not play, as in Unity.
        public void Play()
        {
            playing = isActiveAndEnabled && clip != null;
            startTime = Time.time;
        }

        public void Stop() { playing = false; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    // Each path gives one asset, kept out of the scene: a blank object named after the path unless the host added one.
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object found;
            if (!assets.TryGetValue(path, out found) || found == null)
                assets[path] = found = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
            return found;
        }

        // Host: the asset Load returns for this path (e.g. a prefab made with Engine.Prefab).
        public static void Add(string path, Object asset) { assets[path] = asset; }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

        internal static void Reset() { assets.Clear(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options); }

        // Malformed JSON throws ArgumentException, as in Unity.
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    // Host: puts the static state of this file back to its start (the lead calls it from Engine.Reset).
    internal static class RenderingState
    {
        internal static void Reset()
        {
            Screen.Reset();
            Cursor.visible = true;
            AudioListener.pause = false;
            Resources.Reset();
        }
    }
}
