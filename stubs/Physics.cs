// Stand-in for the Unity engine's physics and camera (namespace UnityEngine): rigidbodies moved by
// their velocity each step, box colliders with trigger enter, and a raycast from a screen point.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force * Physics.step;
        }
    }

    /// <summary>A box of the given size around its object.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Holds(Vector3 p, Vector3 extent, bool depth)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) * 2 < size.x + extent.x && Math.Abs(p.y - c.y) * 2 < size.y + extent.y
                && (!depth || Math.Abs(p.z - c.z) * 2 < size.z + extent.z);
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Screen points are world x and y; the ray looks down the z axis.</summary>
        public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = point };
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        internal const float step = 0.02f;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = Player.All<Collider>().FirstOrDefault(c => c.Holds(ray.origin, new Vector3(), false)) };
            return hit.collider != null;
        }

        /// <summary>Moves each rigidbody, then tells both sides of each new overlap with a trigger.</summary>
        internal static void Simulate()
        {
            foreach (Rigidbody body in Player.All<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * step;
                Collider own = body.GetComponent<Collider>();
                foreach (Collider trigger in Player.All<Collider>().Where(c => c.isTrigger && c != own))
                {
                    if (!trigger.Holds(own.transform.position, own.size, true))
                    {
                        touching.Remove((own, trigger));
                    }
                    else if (touching.Add((own, trigger)))
                    {
                        Player.Send(own.gameObject, "OnTriggerEnter", trigger);
                        Player.Send(trigger.gameObject, "OnTriggerEnter", own);
                    }
                }
            }
        }
    }
}
