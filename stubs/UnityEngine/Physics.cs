// Stand-in for the Unity engine's physics (not Unity's code): colliders are boxes, rotation ignored.
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        /// <summary>
        /// Looks only on the collider's own object; Unity also takes a Rigidbody on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();

        internal N.Vector3 Half => N.Vector3.Abs(transform.lossyScale) / 2f;

        internal N.Vector3 Min => (N.Vector3)transform.position - Half;

        internal N.Vector3 Max => (N.Vector3)transform.position + Half;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        internal List<Collider> contacts = new List<Collider>();
        internal List<Collider> inside = new List<Collider>();

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            N.Vector3 away = (N.Vector3)transform.position - (N.Vector3)explosionPosition;
            float distance = away.Length();
            if (!isKinematic && distance > 0f && distance < explosionRadius)
            {
                // a force over one fixed step on a body of mass 1, fading to none at the radius
                velocity = (N.Vector3)velocity + away / distance * explosionForce * (1f - distance / explosionRadius) * Engine.step;
            }
        }
    }

    public static class Physics
    {
        static bool InMask(Collider collider, int layerMask) => (layerMask & 1 << collider.gameObject.layer) != 0;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            N.Vector3 origin = ray.origin;
            N.Vector3 direction = N.Vector3.Normalize(ray.direction);
            foreach (Collider collider in Engine.Live<Collider>().Where(c => InMask(c, layerMask)))
            {
                float near = float.NegativeInfinity;
                float far = float.PositiveInfinity;
                N.Vector3 normal = N.Vector3.Zero;
                for (int axis = 0; axis < 3; axis++)
                {
                    float a = (collider.Min[axis] - origin[axis]) / direction[axis];
                    float b = (collider.Max[axis] - origin[axis]) / direction[axis];
                    if (System.Math.Min(a, b) > near)
                    {
                        near = System.Math.Min(a, b);
                        normal = N.Vector3.Zero;
                        normal[axis] = direction[axis] > 0f ? -1f : 1f;
                    }
                    far = System.Math.Min(far, System.Math.Max(a, b));
                }
                if (near >= 0f && near <= far && near < maxDistance)
                {
                    maxDistance = near;
                    hitInfo.collider = collider;
                    hitInfo.point = origin + direction * near;
                    hitInfo.normal = normal;
                }
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            N.Vector3 centre = position;
            return Engine.Live<Collider>().Where(c => InMask(c, layerMask) && N.Vector3.Distance(N.Vector3.Clamp(centre, c.Min, c.Max), centre) <= radius).ToArray();
        }

        // the colliders that a box of this collider's size at centre overlaps by more than depth on every axis
        static List<Collider> Overlapping(Collider own, N.Vector3 centre, float depth)
        {
            N.Vector3 half = own.Half;
            return Engine.Live<Collider>().Where(c => c != own && N.Vector3.Min(centre + half, c.Max) - N.Vector3.Max(centre - half, c.Min) is N.Vector3 overlap && overlap.X > depth && overlap.Y > depth && overlap.Z > depth).ToList();
        }

        /// <summary>
        /// Bodies move by velocity alone, and angularVelocity is unused. A body that would enter a
        /// collider stops dead instead of sliding or bouncing, and a collider it already overlapped
        /// after its last step is ignored, where Unity would push them apart.
        /// </summary>
        internal static void Simulate()
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (body.isKinematic)
                {
                    body.contacts = new List<Collider>();
                    body.inside = new List<Collider>();
                    continue;
                }
                body.velocity.y -= 9.81f * Engine.step;
                N.Vector3 target = (N.Vector3)body.transform.position + (N.Vector3)body.velocity * Engine.step;
                Collider own = body.GetComponent<Collider>();
                if (own == null)
                {
                    body.transform.position = target;
                    continue;
                }
                List<Collider> hits = Overlapping(own, target, 0.001f).Except(body.inside).ToList();
                if (hits.Count == 0)
                {
                    body.transform.position = target;
                }
                else
                {
                    foreach (Collider other in hits.Except(body.contacts))
                    {
                        Rigidbody otherBody = other.attachedRigidbody;
                        Collision collision = new Collision();
                        collision.relativeVelocity = body.velocity - (otherBody == null ? Vector3.zero : otherBody.velocity);
                        Engine.Send(body.gameObject, collision);
                        Engine.Send(other.gameObject, collision);
                    }
                    body.velocity = Vector3.zero;
                }
                body.contacts = Overlapping(own, body.transform.position, -0.001f);
                body.inside = Overlapping(own, body.transform.position, 0.001f);
            }
        }
    }
}
