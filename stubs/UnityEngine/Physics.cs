// Stands in for the Unity engine's physics: axis-aligned boxes that report when they start and stop
// touching, and rays cast against them. Nothing falls or is pushed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 min, max;
    }

    /// <summary>
    /// An axis-aligned box around its object's world position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;

        internal Collision(Collider other)
        {
            collider = other;
            gameObject = other.gameObject;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The boxes of active objects, with their bounds brought up to date.
        /// </summary>
        static List<BoxCollider> Boxes()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject g in Engine.objects)
            {
                BoxCollider b = g.GetComponent<BoxCollider>();
                if (b is null || !g.activeInHierarchy)
                    continue;
                b.min = b.transform.position + b.center - b.size * 0.5f;
                b.max = b.min + b.size;
                boxes.Add(b);
            }
            return boxes;
        }

        /// <summary>
        /// One fixed step: a new overlap of two boxes, one of them with a Rigidbody, sends
        /// OnTriggerEnter, or OnCollisionEnter where neither is a trigger, to both sides; a trigger
        /// overlap that ended sends OnTriggerExit.
        /// </summary>
        internal static void Simulate()
        {
            List<BoxCollider> boxes = Boxes();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.GetComponent<Rigidbody>() is null && b.GetComponent<Rigidbody>() is null || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                        Send(a, b, "OnTriggerEnter", b, a);
                    else
                        Send(a, b, "OnCollisionEnter", new Collision(b), new Collision(a));
                }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a != null && b != null &&
                    a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Send(a, b, "OnTriggerExit", b, a);
            touching = now;
        }

        static void Send(Collider a, Collider b, string message, object toA, object toB)
        {
            Engine.Send(a.gameObject, message, toA);
            Engine.Send(b.gameObject, message, toB);
        }

        static bool Overlap(Collider a, Collider b)
        {
            for (int i = 0; i < 3; i++)
                if (a.min[i] >= b.max[i] || b.min[i] >= a.max[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Every box the ray enters within maxDistance, triggers included; a box the ray starts in
        /// is not hit.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction * (1 / direction.magnitude);
            foreach (BoxCollider b in Boxes())
            {
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near <= maxDistance)
                    hits.Add(new RaycastHit { collider = b, point = origin + d * near });
            }
            return hits.ToArray();
        }
    }
}
