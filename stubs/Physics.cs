// Plain stand-in for Unity's physics queries, colliders, camera rays and input; not the real engine.
// Raycasts test box colliders only; the camera looks straight down; input is set by the host.
using System;

namespace UnityEngine
{
    public class Collider : Component { public bool enabled { get; set; } = true; }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
    public class Rigidbody : Component { public bool isKinematic { get; set; } }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4; // every layer but 2 (Ignore Raycast)

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // Nearest enabled BoxCollider on an active object in the mask; one holding the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            var dir = direction.normalized;
            bool any = false;
            foreach (var c in Engine.comps)
            {
                if (!(c is BoxCollider b) || !b.enabled || b.destroyed || (layerMask & 1 << b.gameObject.layer) == 0 || !b.gameObject.activeInHierarchy) continue;
                var t = b.transform;
                var inv = Quaternion.Inverse(t.rotation);
                Vector3 o = inv * (origin - t.position) - b.center, d = inv * dir, h = b.size * 0.5f;
                float n = float.NegativeInfinity, f = float.PositiveInfinity;
                if (Slab(o.x, d.x, h.x, ref n, ref f) && Slab(o.y, d.y, h.y, ref n, ref f) && Slab(o.z, d.z, h.z, ref n, ref f)
                    && n >= 0 && n <= maxDistance && (!any || n < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = origin + dir * n, distance = n, collider = b };
                    any = true;
                }
            }
            return any;
        }

        static bool Slab(float o, float d, float h, ref float n, ref float f)
        {
            if (Math.Abs(d) < 1e-9f) return o >= -h && o <= h;
            float a = (-h - o) / d, b = (h - o) / d;
            if (a > b) (a, b) = (b, a);
            if (a > n) n = a;
            if (b < f) f = b;
            return n <= f;
        }
    }

    public class Camera : Behaviour
    {
        // Screen point (x, y) is the world point (x, z) seen from the camera's height.
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), Vector3.down);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool held, was, down;
        static Vector3 mouse;
        static Touch[] next = new Touch[0], cur = new Touch[0];

        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static Touch[] touches => cur;

        // Stand-in only: the host sets the mouse for the next frames and touches for the next frame.
        public static void SetMouse(Vector3 screenPosition, bool held) { mouse = screenPosition; Input.held = held; }
        public static void SetTouches(params Touch[] touches) => next = touches;

        internal static void Frame()
        {
            down = held && !was; was = held;
            cur = next; next = new Touch[0];
        }
        internal static void Reset() { held = was = down = false; mouse = default; cur = next = new Touch[0]; }
    }
}
