// Stand-in for the Unity engine's physics, with no dynamics: colliders are boxes around their
// objects (rotation ignored), raycasts and box overlaps, and the trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        internal bool Meets(Bounds other) =>
            System.Math.Abs(center.x - other.center.x) <= extents.x + other.extents.x + 1e-4f &&
            System.Math.Abs(center.y - other.center.y) <= extents.y + other.extents.y + 1e-4f &&
            System.Math.Abs(center.z - other.center.z) <= extents.z + other.extents.z + 1e-4f;

        internal bool Contains(Vector3 p) => Meets(new Bounds { center = p });
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        /// <summary>
        /// The size is used as given, with no scale, and a CapsuleCollider is the same box; Unity
        /// scales each collider and keeps its shape.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position, extents = size / 2 };

        internal bool Live => !destroyed && enabled && gameObject.InScene && gameObject.activeInHierarchy;

        internal bool HasBody()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Rigidbody>() != null)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class CapsuleCollider : Collider
    {
    }

    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotationX = 16,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction / direction.magnitude;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Engine.SceneObjects().SelectMany(go => go.components).OfType<Collider>().Where(c => c.Live).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        // The nearest box the ray enters within maxDistance; a box holding the origin is passed over.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider c in Colliders())
            {
                Bounds b = c.bounds;
                if (b.Contains(ray.origin))
                {
                    continue;
                }
                float enter = 0;
                float exit = float.MaxValue;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis);
                    float d = Axis(ray.direction, axis);
                    float min = Axis(b.center, axis) - Axis(b.extents, axis);
                    float max = Axis(b.center, axis) + Axis(b.extents, axis);
                    if (System.Math.Abs(d) < 1e-9f)
                    {
                        if (o < min || o > max)
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float t1 = (min - o) / d;
                    float t2 = (max - o) / d;
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        /// <summary>
        /// The orientation argument is ignored and the box stays axis-aligned; Unity rotates the
        /// box by it.
        /// </summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation) =>
            Colliders().Where(c => c.bounds.Meets(new Bounds { center = center, extents = halfExtents })).ToArray();

        // Compares the pairs that meet with the step before and sends the enter and exit messages.
        internal static void Step()
        {
            List<Collider> live = Colliders();
            List<bool> bodies = live.Select(c => c.HasBody()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // isKinematic is not checked, so a kinematic body that meets a collider with
                    // no body gets collision messages when neither is a trigger, which Unity does
                    // not send.
                    if ((bodies[i] || bodies[j]) && live[i].bounds.Meets(live[j].bounds))
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            foreach (var pair in now.Where(p => !touching.Contains(p)))
            {
                Notify(pair, "Enter");
            }
            // A pair with a destroyed or disabled side leaves without a message.
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live))
            {
                Notify(pair, "Exit");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    object argument = trigger ? (object)other : new Collision { gameObject = other.gameObject };
                    Engine.Send(script, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
                }
            }
        }
    }
}
