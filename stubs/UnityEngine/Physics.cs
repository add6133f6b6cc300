// Stand-in for the Unity engine's physics, kept plain: box and sphere colliders around their
// transforms (axis-aligned), trigger and collision messages each fixed step for pairs where one side
// has a Rigidbody, the layer collision matrix, and ray, line and sphere queries. No forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Husky", "Immortal", "WaterTrigger", "Blocks"
        };

        /// <summary>
        /// Looks the name up in the fixed table above, where Unity reads the layers set in the
        /// project. A name not in the table gives -1 here, as it does in Unity.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names, layerName);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
        internal virtual bool IsSphere { get { return false; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box stays aligned to the world axes whatever the transform's rotation, whereas
        /// Unity's BoxCollider turns with its transform.
        /// </summary>
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(center),
                new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override bool IsSphere { get { return true; } }

        internal override Bounds WorldBounds()
        {
            float r = WorldRadius;
            return new Bounds(transform.TransformPoint(center), new Vector3(2 * r, 2 * r, 2 * r));
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size / 2; } }
        public Vector3 max { get { return center + size / 2; } }

        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        internal Vector3 Closest(Vector3 p)
        {
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing here reads velocity or isKinematic, so bodies never move on their own. Unity's
        /// Rigidbody is carried by its velocity each physics step unless it is kinematic.
        /// </summary>
        public Vector3 velocity;
        public bool isKinematic;

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MoveRotation(Quaternion rot)
        {
            // Sets the rotation at once, whereas Unity's MoveRotation applies it during the next
            // physics step.
            transform.rotation = rot;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<long> ignored = new HashSet<long>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            long key = Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2);
            if (ignore) ignored.Add(key);
            else ignored.Remove(key);
        }

        static bool Ignores(int a, int b)
        {
            return ignored.Contains(Math.Min(a, b) * 64L + Math.Max(a, b));
        }

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        static List<Collider> Active()
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
        }

        static bool Overlap(Collider a, Collider b)
        {
            Bounds ba = a.WorldBounds(), bb = b.WorldBounds();
            if (a.IsSphere && b.IsSphere)
                return Vector3.Distance(ba.center, bb.center) <= ((SphereCollider)a).WorldRadius + ((SphereCollider)b).WorldRadius;
            if (a.IsSphere) return Vector3.Distance(bb.Closest(ba.center), ba.center) <= ((SphereCollider)a).WorldRadius;
            if (b.IsSphere) return Vector3.Distance(ba.Closest(bb.center), bb.center) <= ((SphereCollider)b).WorldRadius;
            return Math.Abs(ba.center.x - bb.center.x) * 2 <= ba.size.x + bb.size.x
                && Math.Abs(ba.center.y - bb.center.y) * 2 <= ba.size.y + bb.size.y
                && Math.Abs(ba.center.z - bb.center.z) * 2 <= ba.size.z + bb.size.z;
        }

        /// <summary>One fixed step: OnTriggerEnter once, then OnTriggerStay, for overlapping pairs
        /// where either is a trigger; OnCollisionEnter once where neither is.</summary>
        internal static void Step()
        {
            // Sends no OnTriggerExit, OnCollisionStay or OnCollisionExit, all of which Unity
            // sends. A pair that stops overlapping simply drops out of touching.
            List<Collider> all = Active();
            List<Collider> bodies = all.Where(c => c.attachedRigidbody != null).ToList();
            var now = new HashSet<Tuple<Collider, Collider>>();
            var events = new List<Tuple<Collider, Collider>>();
            foreach (Collider a in bodies)
                foreach (Collider b in all)
                {
                    if (a == b || b.attachedRigidbody == a.attachedRigidbody) continue;
                    if (b.attachedRigidbody != null && b.GetHashCode() < a.GetHashCode()) continue;
                    if (Ignores(a.gameObject.layer, b.gameObject.layer) || !Overlap(a, b)) continue;
                    var pair = Tuple.Create(a, b);
                    now.Add(pair);
                    events.Add(pair);
                }
            foreach (var pair in events)
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (!a || !b || !a.enabled || !b.enabled) continue;
                bool entered = !touching.Contains(pair);
                if (a.isTrigger || b.isTrigger)
                {
                    string msg = entered ? "OnTriggerEnter" : "OnTriggerStay";
                    Notify(a, msg, b);
                    Notify(b, msg, a);
                }
                else if (entered)
                {
                    Notify(a, "OnCollisionEnter", new Collision { collider = b });
                    Notify(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            touching = now;
        }

        static void Notify(Collider self, string msg, object arg)
        {
            if (!self) return;
            Engine.SendToObject(self.gameObject, msg, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendToObject(rb.gameObject, msg, arg);
        }

        static bool InMask(Collider c, int mask)
        {
            return (mask & 1 << c.gameObject.layer) != 0;
        }

        static float? Hit(Collider c, Vector3 origin, Vector3 dir, float max)
        {
            Bounds b = c.WorldBounds();
            if (c.IsSphere)
            {
                float r = ((SphereCollider)c).WorldRadius;
                Vector3 oc = origin - b.center;
                if (oc.sqrMagnitude <= r * r) return null;
                float p = Vector3.Dot(oc, dir), q = oc.sqrMagnitude - r * r, disc = p * p - q;
                if (disc < 0) return null;
                float t = -p - (float)Math.Sqrt(disc);
                return t >= 0 && t <= max ? (float?)t : null;
            }
            if (b.Contains(origin)) return null;
            float tmin = 0, tmax = max;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z },
                lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return null;
            }
            return tmin;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Raycast(origin, direction, maxDistance, ~(1 << 2));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            return Active().Any(c => InMask(c, layerMask) && Hit(c, origin, dir, maxDistance) != null);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return Raycast(start, end - start, Vector3.Distance(start, end), layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Active().Where(c => InMask(c, layerMask)
                && Vector3.Distance(c.WorldBounds().Closest(position), position) <= radius
                + (c.IsSphere ? ((SphereCollider)c).WorldRadius : 0)).ToArray();
        }
    }
}
