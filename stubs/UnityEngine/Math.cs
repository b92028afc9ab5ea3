// Stand-in for the Unity engine (not Unity's code): vectors, rotations, rays and layer masks.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public float magnitude => ((N.Vector3)this).Length();

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1E-05f ? this * (1f / length) : zero;
        }

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;

        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;

        public static Vector3 operator *(Vector3 a, float d) => (N.Vector3)a * d;

        /// <summary>
        /// Unity's Vector3 has no conversion to System.Numerics. Here both directions exist, and
        /// the stub's arithmetic runs through them.
        /// </summary>
        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);

        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public struct Quaternion
    {
        internal N.Quaternion value;

        public static Quaternion identity => N.Quaternion.Identity;

        public static implicit operator N.Quaternion(Quaternion q) => q.value;

        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { value = q };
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
        public Vector3 point;
        public Vector3 normal;
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
    }
}
