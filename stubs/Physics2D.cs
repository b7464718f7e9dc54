// Stand-in for Unity: plain 2D physics. Bodies move by their velocity each fixed step; a solid
// contact undoes the step on that axis (shapes that already overlap may part, not go deeper);
// overlaps send the trigger and collision messages; rays and circle queries look at the
// colliders' world shapes (a box by its bounding box). No gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        public PhysicsMaterial2D sharedMaterial;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Force mode always scales by a fixed 0.02 here; Unity scales a force by the actual
            // fixed timestep, Time.fixedDeltaTime.
            velocity += force / mass * (mode == ForceMode2D.Force ? 0.02f : 1f);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();

        // The world shape's bounding box and, for a circle, its centre and radius.
        internal virtual (Vector2 min, Vector2 max) Bounds() => (Vector2.zero, Vector2.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override (Vector2 min, Vector2 max) Bounds()
        {
            Vector2[] corners =
            {
                transform.TransformPoint(offset + new Vector2(-size.x, -size.y) / 2),
                transform.TransformPoint(offset + new Vector2(size.x, -size.y) / 2),
                transform.TransformPoint(offset + new Vector2(-size.x, size.y) / 2),
                transform.TransformPoint(offset + new Vector2(size.x, size.y) / 2)
            };
            return (new Vector2(corners.Min(c => c.x), corners.Min(c => c.y)), new Vector2(corners.Max(c => c.x), corners.Max(c => c.y)));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal Vector2 Centre => transform.TransformPoint(offset);

        internal float WorldRadius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));

        internal override (Vector2 min, Vector2 max) Bounds()
        {
            Vector2 r = new Vector2(WorldRadius, WorldRadius);
            return (Centre - r, Centre + r);
        }
    }

    /// <summary>
    /// Only the other collider is set in this stub; Unity's Collision2D also carries the contact
    /// points, the relative velocity and the other rigidbody.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    /// <summary>
    /// Unlike Unity's, this struct has no implicit conversion to bool, so a miss is seen only
    /// through a null collider.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public struct LayerMask
    {
        // The project's layer names by number, as Unity's Tags and Layers settings hold them.
        public static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layerNames, layerName);

        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignoredLayers.Add((layer1, layer2));
            ignoredLayers.Add((layer2, layer1));
        }

        internal static void Reset()
        {
            ignored.Clear();
            ignoredLayers.Clear();
            touching.Clear();
        }

        static List<Collider2D> Colliders() => Engine.LiveObjects().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Interact(Collider2D a, Collider2D b, Rigidbody2D bodyA, Rigidbody2D bodyB)
        {
            return a != b && (bodyA != null || bodyB != null) && bodyA != bodyB && !ignored.Contains((a, b))
                && !ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                return (ca.Centre - cb.Centre).magnitude < ca.WorldRadius + cb.WorldRadius;
            }
            if (a is CircleCollider2D circle)
            {
                return CircleBox(circle, b.Bounds());
            }
            if (b is CircleCollider2D other)
            {
                return CircleBox(other, a.Bounds());
            }
            (Vector2 minA, Vector2 maxA) = a.Bounds();
            (Vector2 minB, Vector2 maxB) = b.Bounds();
            return minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y;
        }

        // How far two shapes' bounding boxes overlap along an axis (right or up).
        static float Depth(Collider2D a, Collider2D b, Vector2 axis)
        {
            (Vector2 minA, Vector2 maxA) = a.Bounds();
            (Vector2 minB, Vector2 maxB) = b.Bounds();
            return axis.x != 0 ? Mathf.Min(maxA.x, maxB.x) - Mathf.Max(minA.x, minB.x)
                : Mathf.Min(maxA.y, maxB.y) - Mathf.Max(minA.y, minB.y);
        }

        static bool CircleBox(CircleCollider2D circle, (Vector2 min, Vector2 max) box)
        {
            Vector2 c = circle.Centre;
            Vector2 nearest = new Vector2(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y));
            return (nearest - c).magnitude < circle.WorldRadius;
        }

        // One fixed step: move the bodies, then send Enter on a new contact and Stay on a lasting one.
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            Dictionary<Collider2D, Rigidbody2D> bodies = colliders.ToDictionary(c => c, c => c.body);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D rb in Engine.LiveObjects().SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
            {
                rb.velocity *= 1 / (1 + rb.drag * dt);
                List<Collider2D> own = colliders.Where(c => bodies[c] == rb && !c.isTrigger).ToList();
                Vector2 move = rb.velocity * dt;
                foreach (Vector2 axis in new[] { Vector2.right, Vector2.up })
                {
                    float along = Vector2.Dot(move, axis);
                    if (along == 0)
                    {
                        continue;
                    }
                    List<Collider2D> solid = colliders.Where(o => !o.isTrigger && own.Any(c => Interact(c, o, rb, bodies[o]))).ToList();
                    List<(Collider2D c, Collider2D o, float depth)> already = (from o in solid from c in own
                        where Interact(c, o, rb, bodies[o]) && Overlap(c, o) select (c, o, Depth(c, o, axis))).ToList();
                    rb.position += axis * along;
                    List<Collider2D> blockers = solid.Where(o => own.Any(c => Interact(c, o, rb, bodies[o]) && Overlap(c, o)
                        && !already.Any(p => p.c == c && p.o == o && Depth(c, o, axis) <= p.depth + 1e-4f))).ToList();
                    if (blockers.Count > 0)
                    {
                        rb.position -= axis * along;
                        float bounce = rb.sharedMaterial == null ? 0 : rb.sharedMaterial.bounciness;
                        rb.velocity -= axis * Vector2.Dot(rb.velocity, axis) * (1 + bounce);
                        foreach (Collider2D o in blockers)
                        {
                            now.Add(Pair(own.First(c => Interact(c, o, rb, bodies[o])), o));
                        }
                    }
                }
            }
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (Interact(a, b, bodies[a], bodies[b]) && Overlap(a, b))
                    {
                        now.Add(Pair(a, b));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach ((Collider2D a, Collider2D b) in now.ToList())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                // Only Enter2D and Stay2D are ever sent: a pair that stops touching just drops out
                // of the set, with no OnTriggerExit2D or OnCollisionExit2D message, which Unity
                // does send.
                string message = (trigger ? "OnTrigger" : "OnCollision") + (before.Contains((a, b)) ? "Stay2D" : "Enter2D");
                Tell(a, b, bodies[a], message, trigger);
                Tell(b, a, bodies[b], message, trigger);
            }
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        static void Tell(Collider2D self, Collider2D other, Rigidbody2D body, string message, bool trigger)
        {
            object argument = trigger ? other : new Collision2D { collider = other };
            foreach (GameObject g in new[] { self.gameObject, body?.gameObject }.Where(g => g != null).Distinct().ToList())
            {
                foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                {
                    if (!b.IsDead && !other.IsDead)
                    {
                        Engine.Send(b, message, argument);
                    }
                }
            }
        }

        static IEnumerable<RaycastHit2D> Hits(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float? t = c is CircleCollider2D circle ? RayCircle(origin, dir, circle) : RayBox(origin, dir, c.Bounds());
                if (t.HasValue && t.Value <= distance)
                {
                    yield return new RaycastHit2D { collider = c, distance = t.Value, point = origin + dir * t.Value };
                }
            }
        }

        // The distance along the ray to where it enters the shape; none when the origin is inside.
        static float? RayBox(Vector2 o, Vector2 d, (Vector2 min, Vector2 max) box)
        {
            // A ray that starts inside a box finds no hit in this stub; by default
            // (queriesStartInColliders) Unity reports that collider at distance 0.
            if (o.x > box.min.x && o.x < box.max.x && o.y > box.min.y && o.y < box.max.y)
            {
                return null;
            }
            float near = 0, far = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float origin = axis == 0 ? o.x : o.y, step = axis == 0 ? d.x : d.y;
                float min = axis == 0 ? box.min.x : box.min.y, max = axis == 0 ? box.max.x : box.max.y;
                if (Mathf.Abs(step) < 1e-9f)
                {
                    if (origin < min || origin > max)
                    {
                        return null;
                    }
                    continue;
                }
                float t1 = (min - origin) / step, t2 = (max - origin) / step;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            return near <= far ? near : (float?)null;
        }

        static float? RayCircle(Vector2 o, Vector2 d, CircleCollider2D circle)
        {
            Vector2 m = o - circle.Centre;
            float r = circle.WorldRadius, b = Vector2.Dot(m, d), c = Vector2.Dot(m, m) - r * r;
            // As with boxes, an origin inside the circle gives no hit here, where Unity by default
            // reports the circle at distance 0.
            if (c < 0 || b > 0)
            {
                return null;
            }
            float disc = b * b - c;
            return disc < 0 ? (float?)null : -b - Mathf.Sqrt(disc);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Hits(origin, direction, distance, layerMask).OrderBy(h => h.distance).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && (c is CircleCollider2D circle
                ? (circle.Centre - point).magnitude < radius + circle.WorldRadius
                : (new Vector2(Mathf.Clamp(point.x, c.Bounds().min.x, c.Bounds().max.x), Mathf.Clamp(point.y, c.Bounds().min.y, c.Bounds().max.y)) - point).magnitude < radius)).ToArray();
        }
    }
}
