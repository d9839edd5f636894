// Stand-in of the Unity engine (plain, no physics engine): Rigidbody2D, the 2D colliders as axis-aligned boxes, a simple
// fixed step (gravity, forces, MovePosition, push-out from solid colliders), trigger/collision messages and raycasts.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        internal Vector2 pendingForce;
        internal Vector2 moveTarget;
        internal bool hasMoveTarget;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        // Force is applied over the next step; Impulse changes the velocity now. Only dynamic bodies respond.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else pendingForce += force;
        }

        // The body is moved there during the next physics step.
        public void MovePosition(Vector2 position) { moveTarget = position; hasMoveTarget = true; }
    }

    // A hinge anchored to the world: while it is enabled the body hangs in place (rotation is not simulated).
    public class HingeJoint2D : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Rigidbody2D stepBody;

        // The body this collider belongs to: a Rigidbody2D on its object or the nearest parent holding one.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Box b = WorldBox();
                return new Bounds(new Vector3((b.x0 + b.x1) * 0.5f, (b.y0 + b.y1) * 0.5f, transform.position.z),
                    new Vector3(b.x1 - b.x0, b.y1 - b.y0, 0f));
            }
        }

        internal virtual Box WorldBox() { return Box.Around(new[] { offset }, transform); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Box WorldBox()
        {
            float hx = size.x * 0.5f, hy = size.y * 0.5f;
            return Box.Around(new[] { new Vector2(offset.x - hx, offset.y - hy), new Vector2(offset.x + hx, offset.y - hy),
                new Vector2(offset.x - hx, offset.y + hy), new Vector2(offset.x + hx, offset.y + hy) }, transform);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Box WorldBox()
        {
            Vector3 c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            Vector3 s = transform.lossyScale;
            float r = radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            return new Box { x0 = c.x - r, y0 = c.y - r, x1 = c.x + r, y1 = c.y + r };
        }
    }

    // Treated as the thin box around its points.
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        internal override Box WorldBox()
        {
            Vector2[] local = new Vector2[points.Length];
            for (int i = 0; i < points.Length; i++) local[i] = points[i] + offset;
            return Box.Around(local, transform);
        }
    }

    /// <summary>
    /// Unlike Unity's Collision2D, this stub has no contact points, relative velocity or other
    /// members: it carries only the two colliders and the two bodies.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public Rigidbody2D rigidbody;
        public Rigidbody2D otherRigidbody;
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
        public Transform transform { get { return gameObject.transform; } }
    }

    /// <summary>
    /// This stub has no normal, fraction or rigidbody, all of which Unity's RaycastHit2D provides,
    /// so code reading those would not compile against it.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    internal struct Box
    {
        public float x0, y0, x1, y1;

        public float Min(int axis) { return axis == 0 ? x0 : y0; }
        public float Max(int axis) { return axis == 0 ? x1 : y1; }
        // How deep two boxes overlap along an axis (negative when apart).
        public float Overlap(Box o, int axis) { return System.Math.Min(Max(axis) - o.Min(axis), o.Max(axis) - Min(axis)); }

        public static Box Around(Vector2[] local, Transform t)
        {
            Box b = new Box { x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue };
            foreach (Vector2 p in local)
            {
                Vector3 w = t.TransformPoint(new Vector3(p.x, p.y, 0f));
                b.x0 = System.Math.Min(b.x0, w.x); b.x1 = System.Math.Max(b.x1, w.x);
                b.y0 = System.Math.Min(b.y0, w.y); b.y1 = System.Math.Max(b.y1, w.y);
            }
            return b;
        }
    }

    public static partial class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        const float Skin = 0.01f;     // colliders this close count as touching (contacts, riders)
        const float Eps = 0.001f;     // overlaps below this are treated as touching, not penetrating
        const int IgnoreRaycastLayer = 2;

        sealed class Contact
        {
            public Collider2D a, b;
            public Rigidbody2D bodyA, bodyB;
            public GameObject[] targetsA, targetsB;
            public bool trigger;
        }

        sealed class PairComparer : IEqualityComparer<(Collider2D, Collider2D)>
        {
            public bool Equals((Collider2D, Collider2D) p, (Collider2D, Collider2D) q)
            {
                return ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2);
            }
            public int GetHashCode((Collider2D, Collider2D) p)
            {
                return RuntimeHelpers.GetHashCode(p.Item1) * 31 + RuntimeHelpers.GetHashCode(p.Item2);
            }
        }

        static List<Contact> contacts = new List<Contact>();

        // Enabled colliders of active objects, in object creation order; each gets the body it belongs to for this step.
        static List<Collider2D> LiveColliders(GameObject[] objects)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.enabled) { c.stepBody = c.attachedRigidbody; list.Add(c); }
            }
            return list;
        }

        static bool Hinged(Rigidbody2D rb)
        {
            HingeJoint2D h = rb.GetComponent<HingeJoint2D>();
            return h != null && h.enabled;
        }

        static bool Below(Transform t, Transform ancestor)
        {
            for (; !(t is null); t = t.parent) if (ReferenceEquals(t, ancestor)) return true;
            return false;
        }

        // This step's colliders with their world boxes, kept up to date as bodies move.
        static List<Collider2D> cols = new List<Collider2D>();
        static Box[] boxes = new Box[0];

        static void Translate(Rigidbody2D rb, float dx, float dy)
        {
            Vector3 p = rb.transform.position;
            rb.transform.position = new Vector3(p.x + dx, p.y + dy, p.z);
            for (int i = 0; i < cols.Count; i++) if (Below(cols[i].transform, rb.transform)) boxes[i] = cols[i].WorldBox();
        }

        static void SetVelocity(Rigidbody2D rb, int axis, float v)
        {
            rb.velocity = axis == 0 ? new Vector2(v, rb.velocity.y) : new Vector2(rb.velocity.x, v);
        }

        // Indices of the body's own solid colliders.
        static List<int> Own(Rigidbody2D rb)
        {
            List<int> own = new List<int>();
            for (int i = 0; i < cols.Count; i++) if (!cols[i].isTrigger && ReferenceEquals(cols[i].stepBody, rb)) own.Add(i);
            return own;
        }

        // Solid for this body: not a trigger, and not a collider of the body itself or of a body below it (a body parented
        // to a platform's body still stands on it).
        static bool Solid(int i, Rigidbody2D rb)
        {
            Rigidbody2D other = cols[i].stepBody;
            if (cols[i].isTrigger || ReferenceEquals(other, rb)) return false;
            return other is null || !Below(other.transform, rb.transform);
        }

        static void FinishStep(Rigidbody2D rb) { rb.pendingForce = Vector2.zero; rb.hasMoveTarget = false; }

        static partial void Simulate(float dt)
        {
            GameObject[] objects = new List<GameObject>(Engine.AllObjects).ToArray();
            cols = LiveColliders(objects);
            boxes = new Box[cols.Count];
            for (int i = 0; i < cols.Count; i++) boxes[i] = cols[i].WorldBox();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy) bodies.AddRange(go.GetComponents<Rigidbody2D>());

            // Kinematic bodies move first (by MovePosition or velocity), carrying dynamic bodies that rest on them.
            foreach (Rigidbody2D rb in bodies)
            {
                if (rb.bodyType == RigidbodyType2D.Static) { rb.velocity = Vector2.zero; FinishStep(rb); continue; }
                if (rb.bodyType != RigidbodyType2D.Kinematic) continue;
                Vector3 p = rb.transform.position;
                Vector2 d = rb.hasMoveTarget ? new Vector2(rb.moveTarget.x - p.x, rb.moveTarget.y - p.y) : rb.velocity * dt;
                FinishStep(rb);
                if (d.x == 0f && d.y == 0f) continue;
                List<Rigidbody2D> riders = Riders(rb, bodies);
                Translate(rb, d.x, d.y);
                foreach (Rigidbody2D r in riders) Translate(r, d.x, d.y);
            }

            // Dynamic bodies: gravity and forces, then a move along y and along x that stops at solid colliders.
            foreach (Rigidbody2D rb in bodies)
            {
                if (rb.bodyType != RigidbodyType2D.Dynamic) continue;
                if (Hinged(rb)) { rb.velocity = Vector2.zero; FinishStep(rb); continue; }
                rb.velocity += gravity * (rb.gravityScale * dt) + rb.pendingForce * (dt / rb.mass);
                Vector3 p = rb.transform.position;
                Vector2 d = rb.hasMoveTarget ? new Vector2(rb.moveTarget.x - p.x, rb.moveTarget.y - p.y) : rb.velocity * dt;
                FinishStep(rb);
                List<int> own = Own(rb);
                MoveAxis(rb, own, 1, d.y);
                MoveAxis(rb, own, 0, d.x);
                PushOut(rb, own);
            }

            Contacts(objects);
        }

        // Dynamic bodies whose solid colliders rest on the carrier's solid colliders (on the side gravity pulls them to).
        static List<Rigidbody2D> Riders(Rigidbody2D carrier, List<Rigidbody2D> bodies)
        {
            List<Rigidbody2D> riders = new List<Rigidbody2D>();
            List<int> under = Own(carrier);
            foreach (Rigidbody2D rb in bodies)
            {
                float g = gravity.y * rb.gravityScale;
                if (rb.bodyType != RigidbodyType2D.Dynamic || g == 0f || Hinged(rb) || Below(rb.transform, carrier.transform)) continue;
                bool rests = false;
                foreach (int a in Own(rb))
                    foreach (int b in under)
                    {
                        float gap = g < 0f ? boxes[a].y0 - boxes[b].y1 : boxes[b].y0 - boxes[a].y1;
                        if (boxes[a].Overlap(boxes[b], 0) > Eps && System.Math.Abs(gap) <= Skin) rests = true;
                    }
                if (rests) riders.Add(rb);
            }
            return riders;
        }

        // Moves the body by d along one axis, stopping at the first solid collider its colliders would run into.
        static void MoveAxis(Rigidbody2D rb, List<int> own, int axis, float d)
        {
            if (d == 0f) return;
            float allowed = d;
            bool hit = false;
            foreach (int a in own)
            {
                Box ab = boxes[a];
                for (int b = 0; b < cols.Count; b++)
                {
                    if (!Solid(b, rb)) continue;
                    Box bb = boxes[b];
                    if (ab.Overlap(bb, 1 - axis) <= Eps) continue;
                    if (d > 0f && ab.Max(axis) <= bb.Min(axis) + Eps && ab.Max(axis) + d > bb.Min(axis))
                    {
                        allowed = System.Math.Min(allowed, bb.Min(axis) - ab.Max(axis));
                        hit = true;
                    }
                    else if (d < 0f && ab.Min(axis) >= bb.Max(axis) - Eps && ab.Min(axis) + d < bb.Max(axis))
                    {
                        allowed = System.Math.Max(allowed, bb.Max(axis) - ab.Min(axis));
                        hit = true;
                    }
                }
            }
            if (axis == 0) Translate(rb, allowed, 0f); else Translate(rb, 0f, allowed);
            float v = axis == 0 ? rb.velocity.x : rb.velocity.y;
            if (hit && v * d > 0f) SetVelocity(rb, axis, 0f);
        }

        // A body still inside a solid collider (it started there, or something moved into it) is pushed out along the
        // axis of least penetration, and its velocity into that collider is zeroed.
        static void PushOut(Rigidbody2D rb, List<int> own)
        {
            foreach (int a in own)
                for (int b = 0; b < cols.Count; b++)
                {
                    if (!Solid(b, rb)) continue;
                    Box ab = boxes[a], bb = boxes[b];
                    float px = ab.Overlap(bb, 0), py = ab.Overlap(bb, 1);
                    if (px <= Eps || py <= Eps) continue;
                    int axis = px < py ? 0 : 1;
                    float depth = axis == 0 ? px : py;
                    float sign = ab.Min(axis) + ab.Max(axis) < bb.Min(axis) + bb.Max(axis) ? -1f : 1f;
                    if (axis == 0) Translate(rb, sign * depth, 0f); else Translate(rb, 0f, sign * depth);
                    float v = axis == 0 ? rb.velocity.x : rb.velocity.y;
                    if (v * sign < 0f) SetVelocity(rb, axis, 0f);
                }
        }

        static GameObject[] Targets(Collider2D c, Rigidbody2D body)
        {
            if (body == null || body.gameObject == c.gameObject) return new[] { c.gameObject };
            return new[] { c.gameObject, body.gameObject };
        }

        // Which pairs touch now; Exit for pairs that stopped, then Enter or Stay for the others, in creation order.
        static void Contacts(GameObject[] objects)
        {
            HashSet<GameObject> live = new HashSet<GameObject>(objects, ReferenceEqualityComparer.Instance);
            Dictionary<(Collider2D, Collider2D), Contact> before = new Dictionary<(Collider2D, Collider2D), Contact>(new PairComparer());
            foreach (Contact c in contacts) before[(c.a, c.b)] = c;

            List<Contact> now = new List<Contact>();
            List<bool> entered = new List<bool>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.stepBody, rb = b.stepBody;
                    if (ra == null && rb == null || ReferenceEquals(ra, rb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool moving = trigger ? Moves(ra, false) || Moves(rb, false) : Moves(ra, true) || Moves(rb, true);
                    if (!moving || boxes[i].Overlap(boxes[j], 0) < -Skin || boxes[i].Overlap(boxes[j], 1) < -Skin) continue;
                    Contact old;
                    bool found = before.TryGetValue((a, b), out old) && old.trigger == trigger;
                    if (found) before.Remove((a, b));
                    now.Add(found ? old : new Contact { a = a, b = b, bodyA = ra, bodyB = rb, trigger = trigger,
                        targetsA = Targets(a, ra), targetsB = Targets(b, rb) });
                    entered.Add(!found);
                }

            List<Contact> ended = new List<Contact>();
            foreach (Contact c in contacts) if (before.ContainsKey((c.a, c.b)) && ReferenceEquals(before[(c.a, c.b)], c)) ended.Add(c);
            contacts = now;
            foreach (Contact c in ended) Send(c, "Exit", live);
            for (int i = 0; i < now.Count; i++) Send(now[i], entered[i] ? "Enter" : "Stay", live);
        }

        static bool Moves(Rigidbody2D rb, bool dynamicOnly)
        {
            if (rb == null) return false;
            return dynamicOnly ? rb.bodyType == RigidbodyType2D.Dynamic : rb.bodyType != RigidbodyType2D.Static;
        }

        static void Send(Contact c, string phase, HashSet<GameObject> live)
        {
            foreach (GameObject go in c.targetsA)
                if (live.Contains(go))
                {
                    if (c.trigger) go.SendMessage("OnTrigger" + phase + "2D", c.b);
                    else go.SendMessage("OnCollision" + phase + "2D", new Collision2D { collider = c.b, otherCollider = c.a, rigidbody = c.bodyB, otherRigidbody = c.bodyA });
                }
            foreach (GameObject go in c.targetsB)
                if (live.Contains(go))
                {
                    if (c.trigger) go.SendMessage("OnTrigger" + phase + "2D", c.a);
                    else go.SendMessage("OnCollision" + phase + "2D", new Collision2D { collider = c.a, otherCollider = c.b, rigidbody = c.bodyA, otherRigidbody = c.bodyB });
                }
        }

        // The nearest collider the ray enters within distance; colliders holding the origin and the Ignore Raycast layer
        // are skipped. Triggers are hit, as by default in Unity.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // Unity's Physics2D.Raycast also has a layer mask parameter and lets the distance be
            // left out for an unlimited ray; this stub takes no mask and needs a distance, so only
            // the Ignore Raycast layer is left out.
            RaycastHit2D best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            if (dir.x == 0f && dir.y == 0f) return best;
            float bestT = float.MaxValue;
            foreach (Collider2D c in LiveColliders(new List<GameObject>(Engine.AllObjects).ToArray()))
            {
                if (c.gameObject.layer == IgnoreRaycastLayer) continue;
                Box b = c.WorldBox();
                float t0 = float.MinValue, t1 = float.MaxValue;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? dir.x : dir.y;
                    if (v == 0f) { miss = o < b.Min(axis) || o > b.Max(axis); continue; }
                    float ta = (b.Min(axis) - o) / v, tb = (b.Max(axis) - o) / v;
                    if (ta > tb) { float s = ta; ta = tb; tb = s; }
                    t0 = System.Math.Max(t0, ta);
                    t1 = System.Math.Min(t1, tb);
                }
                // The origin on the near face counts as entering (t within rounding of 0); inside the box is skipped.
                if (miss || t0 > t1 || t0 < -1e-4f || t0 > distance || t0 >= bestT) continue;
                bestT = t0;
                float hitT = System.Math.Max(t0, 0f);
                best.collider = c;
                best.distance = hitT;
                best.point = origin + dir * hitT;
            }
            return best;
        }
    }
}
