// Stand-in for the Unity engine: the vector and rotation types and the Mathf calls that the game's scripts use.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        // ------------------------------------------------------------
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // ------------------------------------------------------------
        public static float Magnitude(Vector3 vector)
        {
            return MathF.Sqrt(vector.x * vector.x + vector.y * vector.y + vector.z * vector.z);
        }

        // ------------------------------------------------------------
        // length 1, or zero for a vector too small to turn
        public static Vector3 Normalize(Vector3 value)
        {
            float m = Magnitude(value);
            return m > 1e-5f ? value * (1.0f / m) : new Vector3(0.0f, 0.0f, 0.0f);
        }

        // ------------------------------------------------------------
        public static float Distance(Vector3 a, Vector3 b)
        {
            return Magnitude(a - b);
        }

        // ------------------------------------------------------------
        // turns a toward b by the part t of the angle between them, the length going from a's to b's
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0.0f, 1.0f);
            float ma = Magnitude(a);
            float mb = Magnitude(b);
            Vector3 na = Normalize(a);
            Vector3 nb = Normalize(b);
            float cos = Math.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1.0f, 1.0f);
            float angle = MathF.Acos(cos) * t;
            Vector3 across = Normalize(nb - na * cos);
            return (na * MathF.Cos(angle) + across * MathF.Sin(angle)) * (ma + (mb - ma) * t);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        // ------------------------------------------------------------
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// A rotation here holds only its three wrapped angles, unlike Unity's Quaternion, which stores
    /// x, y, z and w and derives eulerAngles from them.
    /// </summary>
    public struct Quaternion
    {
        // the rotation as angles about x, y and z, each in [0, 360)
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();

        // ------------------------------------------------------------
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        // ------------------------------------------------------------
        private static float Wrap(float angle)
        {
            return (angle % 360.0f + 360.0f) % 360.0f;
        }
    }

    public static class Mathf
    {
        // ------------------------------------------------------------
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }
}
