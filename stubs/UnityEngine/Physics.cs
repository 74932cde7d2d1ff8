// Stand-in for the Unity engine (not the engine itself): plain box physics, the camera and the
// animator, written from what the game's scripts call. No solver and no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        public void MovePosition(Vector3 position)
        {
            // The position changes at once; Unity moves the body during the next physics step.
            transform.position = position;
        }
    }

    /// <summary>
    /// A box of the object's localScale around its position.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;

        internal float Min(int axis)
        {
            return Axis(transform.position, axis) - Axis(transform.localScale, axis) / 2;
        }

        internal float Max(int axis)
        {
            return Axis(transform.position, axis) + Axis(transform.localScale, axis) / 2;
        }

        internal static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        internal Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 normal;
    }

    public static class Physics
    {
        private const float Epsilon = 0.001f;
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The nearest box of the scene that the ray enters within maxDistance, and the normal of
        /// the face it enters by.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider c in Engine.Colliders())
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int enterAxis = 0;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Collider.Axis(ray.origin, axis), d = Collider.Axis(ray.direction, axis);
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (o < c.Min(axis) || o > c.Max(axis)) exit = float.NegativeInfinity;
                        continue;
                    }
                    float t1 = (c.Min(axis) - o) / d, t2 = (c.Max(axis) - o) / d;
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        enterAxis = axis;
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    float side = Collider.Axis(ray.direction, enterAxis) > 0 ? -1 : 1;
                    hitInfo.collider = c;
                    hitInfo.normal = new Vector3(enterAxis == 0 ? side : 0, enterAxis == 1 ? side : 0, enterAxis == 2 ? side : 0);
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Clear()
        {
            contacts.Clear();
        }

        /// <summary>
        /// Gravity for the moving bodies, then the contacts that begin and end, on both sides.
        /// </summary>
        internal static void Step()
        {
            List<Collider> colliders = Engine.Colliders();
            foreach (Collider c in colliders)
            {
                Rigidbody rb = c.GetComponent<Rigidbody>();
                if (rb != null && !rb.isKinematic)
                {
                    Fall(c, rb, colliders);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if ((Moving(colliders[i]) || Moving(colliders[j])) && Touch(colliders[i], colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                if (contacts.Contains((a, b))) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
                    Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                    Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                }
            }
            foreach ((Collider a, Collider b) in contacts)
            {
                // No OnTriggerExit, OnTriggerStay or OnCollisionStay is ever sent in this stub,
                // unlike Unity.
                if (now.Contains((a, b)) || a.isTrigger || b.isTrigger || a == null || b == null) continue;
                Engine.SendAll(a.gameObject, "OnCollisionExit", new Collision(b.gameObject));
                Engine.SendAll(b.gameObject, "OnCollisionExit", new Collision(a.gameObject));
            }
            contacts = now;
        }

        private static bool Moving(Collider c)
        {
            Rigidbody rb = c.GetComponent<Rigidbody>();
            return rb != null && !rb.isKinematic;
        }

        /// <summary>
        /// Boxes touch when they share a face or overlap: an edge or a corner alone is no contact.
        /// </summary>
        private static bool Touch(Collider a, Collider b)
        {
            int shared = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                float overlap = Math.Min(a.Max(axis), b.Max(axis)) - Math.Max(a.Min(axis), b.Min(axis));
                if (overlap < -Epsilon) return false;
                if (overlap > Epsilon) shared++;
            }
            return shared >= 2;
        }

        /// <summary>
        /// Falls by the velocity, and lands on the highest solid box met under it.
        /// </summary>
        private static void Fall(Collider c, Rigidbody rb, List<Collider> colliders)
        {
            Vector3 v = rb.velocity;
            if (rb.useGravity)
            {
                v.y -= 9.81f * Time.deltaTime;
            }
            float bottom = c.Min(1), drop = v.y * Time.deltaTime;
            if (drop < 0)
            {
                foreach (Collider other in colliders)
                {
                    float top = other.Max(1);
                    if (other != c && !other.isTrigger && top <= bottom + Epsilon && top >= bottom + drop - Epsilon
                        && Math.Min(c.Max(0), other.Max(0)) - Math.Max(c.Min(0), other.Min(0)) > Epsilon
                        && Math.Min(c.Max(2), other.Max(2)) - Math.Max(c.Min(2), other.Min(2)) > Epsilon)
                    {
                        drop = top - bottom;
                        v.y = 0;
                    }
                }
            }
            // Only the vertical part of the velocity moves the body here; Unity also applies its x
            // and z.
            c.transform.position += new Vector3(0, drop, 0);
            rb.velocity = v;
        }
    }

    public enum DepthTextureMode
    {
        None, Depth
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    /// <summary>
    /// The screen is the map seen from straight above: the point (x, y) is over the world's (x, z).
    /// </summary>
    public class Camera : Component
    {
        public DepthTextureMode depthTextureMode;

        /// <summary>
        /// The camera of the active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                {
                    if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null)
                    {
                        return o.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray ignores the camera's own position, rotation and projection and always points
            // straight down from height 50, unlike Unity, where it follows the camera.
            return new Ray(new Vector3(position.x, 50, position.y), new Vector3(0, -1, 0));
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Canvas : Component
    {
    }
}
