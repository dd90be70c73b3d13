// Stand-in for the Unity engine, not Unity's own code: plain physics. A collider is an axis-aligned
// box; contacts raise trigger and collision messages; a CharacterController stops on box tops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        /// <summary>
        /// The transform's rotation and scale are ignored here, whereas Unity's bounds include
        /// them.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// The position changes at once, whereas Unity applies it at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class CharacterController : Collider
    {
        private const float Eps = 1e-4f;

        /// <summary>True while the box rests on the top of a solid box.</summary>
        public bool isGrounded => Solids().Any(b => Math.Abs(bounds.min.y - b.max.y) < Eps && OverXZ(bounds, b));

        /// <summary>Moves the object; a downward move that would pass through a solid box's top stops on it.</summary>
        public void Move(Vector3 motion)
        {
            Bounds before = bounds;
            Vector3 next = transform.position + motion;
            if (motion.y < 0)
            {
                Bounds after = new Bounds(before.center + motion, before.size);
                foreach (Bounds b in Solids().Where(b => before.min.y >= b.max.y - Eps && after.min.y < b.max.y && OverXZ(after, b)))
                {
                    next.y = Math.Max(next.y, b.max.y - (before.min.y - transform.position.y));
                }
            }
            // Sideways and upward moves pass through boxes here, whereas Unity's controller is
            // blocked by them.
            transform.position = next;
        }

        private IEnumerable<Bounds> Solids() => Physics.Active().Where(c => c != this && !c.isTrigger).Select(c => c.bounds);

        private static bool OverXZ(Bounds a, Bounds b) => a.min.x < b.max.x && a.max.x > b.min.x && a.min.z < b.max.z && a.max.z > b.min.z;
    }

    public static class Physics
    {
        private const float Eps = 1e-4f;
        private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static List<Collider> Active() => Host.components.OfType<Collider>().Where(c => c && c.gameObject.activeInHierarchy).ToList();

        private static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x + Eps && a.max.x >= b.min.x - Eps && a.min.y <= b.max.y + Eps && a.max.y >= b.min.y - Eps
                && a.min.z <= b.max.z + Eps && a.max.z >= b.min.z - Eps;
        }

        /// <summary>
        /// Compares every pair of active boxes; pairs that start or stop touching raise Enter or Exit
        /// on the scripts of both objects. A pair whose collider went inactive is dropped silently.
        /// </summary>
        internal static void Contacts()
        {
            List<Collider> cols = Active();
            touching.RemoveWhere(p => !cols.Contains(p.Item1) || !cols.Contains(p.Item2));
            foreach ((Collider a, Collider b) in touching.ToList().Where(p => !Overlap(p.Item1.bounds, p.Item2.bounds)))
            {
                touching.Remove((a, b));
                Raise(a, b, "Exit");
            }
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (!touching.Contains((cols[i], cols[j])) && Overlap(cols[i].bounds, cols[j].bounds))
                    {
                        touching.Add((cols[i], cols[j]));
                        Raise(cols[i], cols[j], "Enter");
                    }
                }
            }
        }

        private static void Raise(Collider a, Collider b, string phase)
        {
            // Unity sends these messages only when at least one of the pair has a Rigidbody, but
            // here any two overlapping colliders raise them.
            if (a.isTrigger || b.isTrigger)
            {
                Host.Send(a.gameObject, "OnTrigger" + phase, b);
                Host.Send(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Host.Send(a.gameObject, "OnCollision" + phase, new Collision { gameObject = b.gameObject });
                Host.Send(b.gameObject, "OnCollision" + phase, new Collision { gameObject = a.gameObject });
            }
        }

        /// <summary>The nearest box, on a layer in the mask, that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = float.MaxValue;
                Bounds b = c.bounds;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = origin[axis], d = direction[axis], lo = b.min[axis], hi = b.max[axis];
                    if (Math.Abs(d) < 1e-8f)
                    {
                        if (o < lo || o > hi)
                        {
                            far = -1;
                        }
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near > 0 && near <= best)
                {
                    best = near;
                    found = true;
                    hitInfo = new RaycastHit { point = origin + direction * near };
                }
            }
            return found;
        }
    }
}
