// Stand-in for the Unity engine (UnityEngine): colliders, rigidbodies and ray casts. There is no
// contact detection: the host delivers OnTrigger... and OnCollision... messages itself.
using System;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0 }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        public bool enabled = true;
        public PhysicMaterial material;

        /// <summary>The Rigidbody on the collider's object or above it.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() != null) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the full motion with no collision or sliding, unlike Unity, which stops or
        /// slides the controller against colliders.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Collider2D : Component { }

    /// <summary>Its velocity moves its object at each fixed step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; private set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Nothing in this stub reads gravity, so bodies never fall; in Unity it accelerates every
        /// body that uses gravity.
        /// </summary>
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Cast(origin, direction.normalized, float.PositiveInfinity, out hitInfo);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Cast(start, (end - start).normalized, (end - start).magnitude, out hitInfo);
        }

        /// <summary>Hits enabled BoxColliders on active objects, as boxes aligned with the world's axes.</summary>
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                var t = box.transform;
                // The box's rotation is dropped and only BoxColliders are tested, while Unity
                // tests each collider's true, rotated shape.
                Vector3 scale = t.TransformVector(Vector3.one), centre = t.TransformPoint(box.center);
                Vector3 half = Vector3.Scale(box.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z))) / 2f;
                float near = 0, far = maxDistance;
                bool miss = false;
                float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
                float[] lo = { centre.x - half.x, centre.y - half.y, centre.z - half.z }, hi = { centre.x + half.x, centre.y + half.y, centre.z + half.z };
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                bool inside = o[0] > lo[0] && o[0] < hi[0] && o[1] > lo[1] && o[1] < hi[1] && o[2] > lo[2] && o[2] < hi[2];
                if (miss || inside || near >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
