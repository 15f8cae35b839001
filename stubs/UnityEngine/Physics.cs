// Stand-in for Unity's physics, camera and input, as the game calls them: 2D bodies moved by forces and gravity,
// box colliders with trigger messages, 2D ray and box casts, 3D ray casts against button boxes for touches,
// an orthographic camera on a fixed screen, and touches fed by the typed touch/release commands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Physics2D.Step moves each non-kinematic Rigidbody2D on an active object by gravity and
    /// velocity. It then compares the axis-aligned boxes of the enabled 2D colliders and messages
    /// each pair that begins to overlap. The casts, the 3D ray test and the camera read the same
    /// object list.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Force) velocity += force / mass * Time.fixedDeltaTime;
            else velocity += force / mass;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.zero; } }

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 c = transform.TransformPoint(offset);
            Vector3 s = transform.lossyScale;
            // The box ignores the transform's rotation, so a rotated collider keeps an
            // axis-aligned box here, unlike in Unity.
            Vector2 half = new Vector2(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2);
            min = new Vector2(c.x - half.x, c.y - half.y);
            max = new Vector2(c.x + half.x, c.y + half.y);
        }

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size { get { return size; } }
    }


    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<long> touching = new HashSet<long>();
        static Dictionary<Collider2D, int> ids = new Dictionary<Collider2D, int>();
        static int nextId;

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Player.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    Collider2D col = c as Collider2D;
                    if (col != null && col.enabled && !col.destroyed) list.Add(col);
                }
            }
            return list;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject go in Player.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null || body.isKinematic) continue;
                body.velocity += gravity * body.gravityScale * dt;
                go.transform.position += (Vector3)(body.velocity * dt);
            }
            List<Collider2D> cols = Colliders();
            int n = cols.Count;
            Vector2[] min = new Vector2[n], max = new Vector2[n];
            for (int i = 0; i < n; i++) cols[i].Bounds(out min[i], out max[i]);
            HashSet<long> now = new HashSet<long>();
            List<Collider2D[]> entered = new List<Collider2D[]>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    // Pairs of solid colliders are skipped, so bodies pass through each other and
                    // no OnCollisionEnter2D is sent; Unity resolves such contacts.
                    if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y) continue;
                    if (cols[i].attachedRigidbody == null && cols[j].attachedRigidbody == null) continue;
                    long key = ((long)Id(cols[i]) << 32) | (uint)Id(cols[j]);
                    now.Add(key);
                    // Only entering pairs get messages: OnTriggerStay2D and OnTriggerExit2D are
                    // never sent here, as Unity would send them.
                    if (!touching.Contains(key)) entered.Add(new Collider2D[] { cols[i], cols[j] });
                }
            }
            touching = now;
            foreach (Collider2D[] pair in entered)
            {
                Send(pair[0], pair[1]);
                Send(pair[1], pair[0]);
            }
        }

        static int Id(Collider2D c)
        {
            int id;
            if (!ids.TryGetValue(c, out id)) { id = nextId++; ids[c] = id; }
            return id;
        }

        static void Send(Collider2D self, Collider2D other)
        {
            if (self == null || other == null || !self.gameObject.activeInHierarchy) return;
            foreach (Component c in self.gameObject.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                // Disabled behaviours get no trigger message here, whereas Unity also sends
                // trigger events to disabled MonoBehaviours.
                if (mb != null && mb.enabled && !mb.destroyed) Player.Call(mb, "OnTriggerEnter2D", other);
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, Vector2.zero, direction, distance, layerMask);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            return Cast(origin, Vector2.zero, direction, distance, -5);
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // The angle argument is ignored, so the box is never rotated as Unity's BoxCast
            // rotates it.
            return Cast(origin, size, direction, distance, layerMask);
        }

        // the nearest enabled collider in the mask that a box of this size (a point for a ray) meets on its way
        static RaycastHit2D Cast(Vector2 origin, Vector2 size, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            best.distance = float.MaxValue;
            Vector2 dir = direction.normalized;
            foreach (Collider2D col in Colliders())
            {
                if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
                Vector2 min, max;
                col.Bounds(out min, out max);
                min -= size / 2;
                max += size / 2;
                float t;
                if (!Slab(origin.x, dir.x, min.x, max.x, origin.y, dir.y, min.y, max.y, out t) || t > distance) continue;
                if (t < best.distance)
                {
                    best.collider = col;
                    best.distance = t;
                    best.point = origin + dir * t;
                }
            }
            if (best.collider == null) best.distance = 0;
            return best;
        }

        internal static bool Slab(float ox, float dx, float minx, float maxx, float oy, float dy, float miny, float maxy, out float t)
        {
            float t0 = 0, t1 = float.MaxValue;
            t = 0;
            if (!Axis(ox, dx, minx, maxx, ref t0, ref t1)) return false;
            if (!Axis(oy, dy, miny, maxy, ref t0, ref t1)) return false;
            t = t0;
            return true;
        }

        internal static bool Axis(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) { float s = a; a = b; b = s; }
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }

    public class Collider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class BoxCollider : Collider { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray, out hit); }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            RaycastHit[] hits = RaycastAll(ray, float.MaxValue, -5);
            hit = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        // the enabled boxes the ray meets, nearest first
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in Player.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    if (col == null || !col.enabled) continue;
                    // Every Collider is tested as an unrotated box, whatever its subclass; Unity
                    // uses the real shape and the transform's rotation.
                    Vector3 center = col.transform.TransformPoint(col.center);
                    Vector3 s = col.transform.lossyScale;
                    Vector3 half = new Vector3(Math.Abs(col.size.x * s.x), Math.Abs(col.size.y * s.y), Math.Abs(col.size.z * s.z)) / 2;
                    float t0 = 0, t1 = maxDistance;
                    if (!Physics2D.Axis(ray.origin.x, ray.direction.x, center.x - half.x, center.x + half.x, ref t0, ref t1)) continue;
                    if (!Physics2D.Axis(ray.origin.y, ray.direction.y, center.y - half.y, center.y + half.y, ref t0, ref t1)) continue;
                    if (!Physics2D.Axis(ray.origin.z, ray.direction.z, center.z - half.z, center.z + half.z, ref t0, ref t1)) continue;
                    RaycastHit hit = new RaycastHit();
                    hit.collider = col;
                    hit.distance = t0;
                    hit.point = ray.origin + ray.direction * t0;
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public const float screenWidth = 1280, screenHeight = 720;
        public bool orthographic = true;
        public float orthographicSize = 3.6f;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // This uses the fixed screen size and ignores both the orthographic flag and the
            // camera rotation, where Unity uses the real screen size and projection.
            float h = orthographicSize * 2, w = h * screenWidth / screenHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / screenWidth - 0.5f) * w, c.y + (p.y / screenHeight - 0.5f) * h, c.z + p.z);
        }


        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool down, fresh;
        static Vector3 pos, delta;
        static TouchPhase phase;

        public static Vector3 mousePosition { get { return pos; } }
        public static int touchCount { get { return down ? 1 : 0; } }

        /// <summary>
        /// Index i is ignored and at most one touch exists; Unity throws for an index beyond
        /// touchCount.
        /// </summary>
        public static Touch GetTouch(int i)
        {
            Touch t = new Touch();
            t.position = pos;
            t.deltaPosition = delta;
            t.phase = phase;
            return t;
        }

        public static bool GetMouseButton(int button) { return down && phase != TouchPhase.Ended; }

        internal static void Touch(Vector3 p)
        {
            delta = down ? p - pos : Vector3.zero;
            phase = down ? TouchPhase.Moved : TouchPhase.Began;
            down = true;
            pos = p;
            fresh = true;
        }

        internal static void Release()
        {
            if (!down) return;
            phase = TouchPhase.Ended;
            delta = Vector3.zero;
            fresh = true;
        }

        internal static void Clear() { down = false; fresh = false; }

        internal static void BeginFrame()
        {
            if (fresh) { fresh = false; return; }
            if (phase == TouchPhase.Ended) down = false;
            else phase = TouchPhase.Stationary;
            delta = Vector3.zero;
        }
    }
}
