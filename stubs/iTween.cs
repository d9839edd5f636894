// Replacement of the iTween tweening plug-in, written from its callers in src/: each static call adds an iTween
// component to the target that tweens position / scale / rotation / colour / a value in Update; callbacks by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each static call copies the arguments into a new table with lower-cased keys and adds one iTween
/// component to the target. Its Update counts down the delay, then Begin records the start and
/// goal, replaces a running tween of the same kind (or removes itself when an identical one runs),
/// and turns speed into time from the distance. Each later frame eases the progress, applies it,
/// and calls the onupdate method. At the end the tween either loops or destroys itself and calls
/// oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these seven ease types exist here; the iTween plug-in offers many more, such as cubic,
    /// sine, spring and punch curves.
    /// </summary>
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeOutCirc, easeOutExpo, easeOutBounce, linear }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Rotate, Color, Value, Shake }

    Kind kind;
    string method;                       // "to", "by", "add", "from"
    Hashtable args;                      // keys lower-cased
    float time, delay, speed, elapsed;
    EaseType ease;
    LoopType loop;
    bool realTime, isLocal, started, done, reverse, relative;
    Vector3 from, to, applied;           // Move/Scale/Rotate ends; Shake: start position and amount; By: amount and part applied
    Vector3[] path;
    float[] pathAt;                      // distance along the path at each node
    Component[] holders;
    Color[] colorFrom, colorTo;
    object valueFrom, valueTo, value;

    // ---- calls used by src/ ----
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        // An odd argument at the end is dropped silently here, whereas iTween's Hash logs an error
        // and returns null when the argument count is odd.
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, "to", args); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Move, "by", args); }
    public static void MoveBy(GameObject target, Vector3 amount, float time) { MoveBy(target, Hash("amount", amount, "time", time)); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, "from", args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, "to", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, Kind.Scale, "by", args); }
    public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, Kind.Scale, "add", args); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, Kind.Scale, "from", args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, "to", args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, "by", args); }
    public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, "from", args); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, "to", args); }
    public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
    public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, Kind.Color, "from", args); }
    public static void ColorFrom(GameObject target, Color color, float time) { ColorFrom(target, Hash("color", color, "time", time)); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, "to", args); }
    public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, Kind.Color, "from", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, "to", args); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, "to", args); }

    static void Launch(GameObject target, Kind kind, string method, Hashtable args)
    {
        if (target == null || args == null) return;
        var h = new Hashtable();
        foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
        var t = target.AddComponent<iTween>();
        t.kind = kind;
        t.method = method;
        t.args = h;
        t.time = h.Contains("time") ? F(h["time"]) : 1f;
        t.speed = h.Contains("speed") ? F(h["speed"]) : 0f;   // speed, when given, wins over time
        t.delay = h.Contains("delay") ? F(h["delay"]) : 0f;
        t.ease = h["easetype"] is EaseType et ? et
            : Enum.TryParse(Convert.ToString(h["easetype"]), true, out EaseType es) ? es : EaseType.easeOutExpo;
        t.loop = h["looptype"] is LoopType lt ? lt
            : Enum.TryParse(Convert.ToString(h["looptype"]), true, out LoopType ls) ? ls : LoopType.none;
        t.realTime = h.Contains("ignoretimescale") && Convert.ToBoolean(h["ignoretimescale"]);
        t.isLocal = h.Contains("islocal") && Convert.ToBoolean(h["islocal"]);
    }

    // ---- running ----
    void Update()
    {
        if (done) return;
        float dt = realTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delay -= dt;
            if (delay > 0f) return;
            dt = -delay;
            Begin();
            if (done) return;
        }
        elapsed += dt;
        Step();
    }

    void Begin()
    {
        started = true;
        // A tween of the same kind already running on this object is replaced; an identical one is left alone.
        // Value tweens only call back, so several run side by side.
        if (kind != Kind.Value)
            foreach (var other in GetComponents<iTween>())
            {
                if (other == this || other.done || !other.started || other.kind != kind) continue;
                if (other.method == method && SameArgs(other.args, args)) { Kill(); return; }
                other.Kill();
            }
        Transform tr = transform;
        float distance = 0f;
        switch (kind)
        {
            case Kind.Move:
            {
                Vector3 start = isLocal ? tr.localPosition : tr.position;
                // Here the path is followed along straight segments between the nodes, with
                // progress spread by distance; iTween instead moves along a curved spline through
                // the nodes.
                if (method == "to" && args["path"] is Vector3[] nodes && nodes.Length > 0)
                {
                    var list = new List<Vector3>(nodes);
                    if (list[0] != start) list.Insert(0, start);
                    path = list.ToArray();
                    pathAt = new float[path.Length];
                    for (int i = 1; i < path.Length; i++) pathAt[i] = pathAt[i - 1] + Vector3.Distance(path[i - 1], path[i]);
                    distance = pathAt[path.Length - 1];
                    break;
                }
                if (method == "by") { relative = true; to = Axes(Vec("amount", Vector3.zero)); distance = to.magnitude; break; }
                Vector3 goal = Axes(Vec("position", start));
                if (method == "from") { SetPosition(goal); from = goal; to = start; }
                else { from = start; to = goal; }
                distance = Vector3.Distance(from, to);
                break;
            }
            case Kind.Scale:
            {
                Vector3 start = tr.localScale, goal;
                if (method == "by") { Vector3 a = Axes(Vec("amount", Vector3.one)); goal = new Vector3(start.x * a.x, start.y * a.y, start.z * a.z); }
                else if (method == "add") goal = start + Axes(Vec("amount", Vector3.zero));
                else goal = Axes(Vec("scale", start));
                if (method == "from") { tr.localScale = goal; from = goal; to = start; }
                else { from = start; to = goal; }
                distance = Vector3.Distance(from, to);
                break;
            }
            case Kind.Rotate:
            {
                Vector3 start = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                if (method == "by") { relative = true; to = Axes(Vec("amount", Vector3.zero)) * 360f; distance = to.magnitude; break; }
                Vector3 goal = Axes(Vec("rotation", start));
                if (method == "from") { SetRotation(goal); from = goal; to = Shortest(goal, start); }
                else { from = start; to = Shortest(start, goal); }
                distance = Vector3.Distance(from, to);
                break;
            }
            case Kind.Color:
            {
                var list = new List<Component>();
                list.AddRange(gameObject.GetComponentsInChildren<SpriteRenderer>());
                list.AddRange(gameObject.GetComponentsInChildren<UnityEngine.UI.Graphic>());
                holders = list.ToArray();
                colorFrom = new Color[holders.Length];
                colorTo = new Color[holders.Length];
                for (int i = 0; i < holders.Length; i++)
                {
                    Color now = GetColor(holders[i]), goal = now;
                    if (args.Contains("color")) goal = ColorOf(args["color"]);
                    if (args.Contains("r")) goal.r = F(args["r"]);
                    if (args.Contains("g")) goal.g = F(args["g"]);
                    if (args.Contains("b")) goal.b = F(args["b"]);
                    foreach (var key in new[] { "a", "alpha", "amount" }) if (args.Contains(key)) goal.a = F(args[key]);
                    if (method == "from") { SetColor(holders[i], goal); colorFrom[i] = goal; colorTo[i] = now; }
                    else { colorFrom[i] = now; colorTo[i] = goal; }
                    distance = Math.Max(distance, ColorDistance(colorFrom[i], colorTo[i]));
                }
                break;
            }
            case Kind.Value:
            {
                object a = args["from"], b = args["to"];
                if (a is Color32 a32) a = (Color)a32;
                if (b is Color32 b32) b = (Color)b32;
                if (a is Color || b is Color) { valueFrom = ColorOf(a); valueTo = ColorOf(b); distance = ColorDistance((Color)valueFrom, (Color)valueTo); }
                else if (a is Vector3 || b is Vector3 || a is Vector2 || b is Vector2)
                {
                    Vector3 va = ToVector3(a), vb = ToVector3(b);
                    bool two = !(a is Vector3 || b is Vector3);
                    valueFrom = two ? (object)(Vector2)va : va;
                    valueTo = two ? (object)(Vector2)vb : vb;
                    distance = Vector3.Distance(va, vb);
                }
                else { valueFrom = F(a); valueTo = F(b); distance = Math.Abs((float)valueTo - (float)valueFrom); }
                value = valueFrom;
                break;
            }
            case Kind.Shake:
                from = isLocal ? tr.localPosition : tr.position;
                to = Axes(Vec("amount", Vector3.zero));
                break;
        }
        if (speed > 0f && kind != Kind.Shake) time = distance / speed;
        Call("onstart", args["onstartparams"]);
    }

    void Step()
    {
        float p = time > 0f ? elapsed / time : 1f;
        bool end = p >= 1f;
        if (end) p = 1f;
        Apply(reverse ? 1f - p : p);
        Call("onupdate", kind == Kind.Value ? value : args["onupdateparams"]);
        if (!end) return;
        if (loop == LoopType.none)
        {
            Kill();
            Call("oncomplete", args["oncompleteparams"]);
            return;
        }
        elapsed = time > 0f ? elapsed - time : 0f;
        if (loop == LoopType.pingPong) reverse = !reverse;
    }

    void Apply(float p)
    {
        float e = Ease(ease, p);
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                if (path != null) SetPosition(PathPoint(e * pathAt[path.Length - 1]));
                else if (relative)
                {
                    Vector3 d = to * e - applied;         // by-moves go along the object's own axes
                    applied = to * e;
                    if (isLocal) tr.localPosition = tr.localPosition + d;
                    else tr.position = tr.position + tr.right * d.x + tr.up * d.y + tr.forward * d.z;
                }
                else SetPosition(Vector3.Lerp(from, to, e));
                break;
            case Kind.Scale:
                tr.localScale = Vector3.Lerp(from, to, e);
                break;
            case Kind.Rotate:
                if (relative)
                {
                    Vector3 d = to * e - applied;
                    applied = to * e;
                    tr.localEulerAngles = tr.localEulerAngles + d;
                }
                else SetRotation(Vector3.Lerp(from, to, e));
                break;
            case Kind.Color:
                for (int i = 0; i < holders.Length; i++)
                    if (holders[i] != null) SetColor(holders[i], Color.Lerp(colorFrom[i], colorTo[i], e));
                break;
            case Kind.Value:
                if (valueFrom is Color ca) value = Color.Lerp(ca, (Color)valueTo, e);
                else if (valueFrom is Vector3 va) value = Vector3.Lerp(va, (Vector3)valueTo, e);
                else if (valueFrom is Vector2 v2) value = (Vector2)Vector3.Lerp(v2, (Vector2)valueTo, e);
                else value = (float)valueFrom + ((float)valueTo - (float)valueFrom) * e;
                break;
            case Kind.Shake:
                if (p >= 1f) { SetPosition(from); break; }
                float left = 1f - p;                      // the shake dies down over the time, then the start is restored
                SetPosition(from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y),
                    UnityEngine.Random.Range(-to.z, to.z)) * left);
                break;
        }
    }

    void Kill()
    {
        done = true;
        Destroy(this);
    }

    // ---- helpers ----
    static float Ease(EaseType type, float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        switch (type)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeOutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
            case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2f, -10f * t);
            case EaseType.easeOutBounce:
                const float n = 7.5625f, d = 2.75f;
                if (t < 1f / d) return n * t * t;
                if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
                if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
                t -= 2.625f / d; return n * t * t + 0.984375f;
            default: return t;
        }
    }

    Vector3 PathPoint(float along)
    {
        for (int i = 1; i < path.Length; i++)
            if (along <= pathAt[i] || i == path.Length - 1)
            {
                float len = pathAt[i] - pathAt[i - 1];
                return Vector3.Lerp(path[i - 1], path[i], len > 0f ? (along - pathAt[i - 1]) / len : 1f);
            }
        return path[0];
    }

    void SetPosition(Vector3 v) { if (isLocal) transform.localPosition = v; else transform.position = v; }
    void SetRotation(Vector3 v) { if (isLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; }

    // The given key as a Vector3 (a Transform gives its position, euler angles or scale), then x/y/z override single axes.
    Vector3 Vec(string key, Vector3 fallback)
    {
        object o = args[key];
        if (o is Transform t) return key == "rotation" ? t.eulerAngles : key == "scale" ? t.localScale : t.position;
        return o == null ? fallback : ToVector3(o);
    }

    Vector3 Axes(Vector3 v)
    {
        if (args.Contains("x")) v.x = F(args["x"]);
        if (args.Contains("y")) v.y = F(args["y"]);
        if (args.Contains("z")) v.z = F(args["z"]);
        return v;
    }

    static Vector3 Shortest(Vector3 start, Vector3 goal) =>
        new Vector3(start.x + DeltaAngle(start.x, goal.x), start.y + DeltaAngle(start.y, goal.y), start.z + DeltaAngle(start.z, goal.z));

    static float DeltaAngle(float a, float b) => ((b - a) % 360f + 540f) % 360f - 180f;

    static float F(object o) => o == null ? 0f : Convert.ToSingle(o, CultureInfo.InvariantCulture);

    static Vector3 ToVector3(object o) => o is Vector3 v ? v : o is Vector2 v2 ? (Vector3)v2 : Vector3.zero;

    static Color ColorOf(object o) => o is Color c ? c : o is Color32 c32 ? (Color)c32 : Color.white;

    static float ColorDistance(Color a, Color b) =>
        (float)Math.Sqrt((a.r - b.r) * (a.r - b.r) + (a.g - b.g) * (a.g - b.g) + (a.b - b.b) * (a.b - b.b) + (a.a - b.a) * (a.a - b.a));

    static Color GetColor(Component c) => c is SpriteRenderer s ? s.color : c is UnityEngine.UI.Graphic g ? g.color : Color.white;

    static void SetColor(Component c, Color v)
    {
        if (c is SpriteRenderer s) s.color = v;
        else if (c is UnityEngine.UI.Graphic g) g.color = v;
    }

    static bool SameArgs(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry e in a)
            if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) return false;
        return true;
    }

    // Calls the method named by args[key] on every script of args[key + "target"] (else the tween's object),
    // whatever its access, passing arg when the method takes one parameter.
    void Call(string key, object arg)
    {
        if (!(args[key] is string name)) return;
        GameObject go = args[key + "target"] as GameObject;
        if (!args.Contains(key + "target")) go = gameObject;
        if (go == null || !go.activeInHierarchy) return;
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        foreach (var mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb == null || mb is iTween) continue;
            for (Type type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo m = Array.Find(type.GetMethods(flags), x => x.Name == name && x.GetParameters().Length <= 1);
                if (m == null) continue;
                var ps = m.GetParameters();
                object[] pass = ps.Length == 1 ? new[] { Fit(arg, ps[0].ParameterType) } : null;
                m.Invoke(m.IsStatic ? null : mb, BindingFlags.DoNotWrapExceptions, null, pass, null);
                break;
            }
        }
    }

    static object Fit(object arg, Type type)
    {
        if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type.IsInstanceOfType(arg)) return arg;
        if (type == typeof(Vector3) && arg is Vector2 v2) return (Vector3)v2;
        if (type == typeof(Vector2) && arg is Vector3 v3) return (Vector2)v3;
        if (type == typeof(Color) && arg is Color32 c32) return (Color)c32;
        if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        return arg;
    }
}

// Replacement of iTween's named path component: node lists found by name among the live paths.
public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName)
    {
        foreach (GameObject go in Engine.AllObjects)
            if (go.activeInHierarchy)
                foreach (var p in go.GetComponents<iTweenPath>())
                    if (p.enabled && string.Equals(p.pathName, requestedName, StringComparison.OrdinalIgnoreCase))
                        return p.nodes.ToArray();
        return null;
    }
}
