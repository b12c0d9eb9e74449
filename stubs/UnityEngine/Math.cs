// Stand-in for the game engine (UnityEngine 4.x), which cannot run here: its value types, with only
// the members that the scripts in src/ call. System.Numerics does the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => N.Vector3.Distance(N.Vector3.Zero, V);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.V + b.V);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.V - b.V);
        public static Vector3 operator *(Vector3 a, float f) => From(a.V * f);
        internal N.Vector3 V => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        internal N.Quaternion Q;
        public static Quaternion identity => new Quaternion { Q = N.Quaternion.Identity };

        // Degrees, applied Z first, then X, then Y, as the engine does.
        public static Quaternion Euler(float x, float y, float z)
        {
            N.Quaternion Axis(N.Vector3 axis, float degrees) => N.Quaternion.CreateFromAxisAngle(axis, degrees * MathF.PI / 180);
            return new Quaternion { Q = Axis(N.Vector3.UnitY, y) * Axis(N.Vector3.UnitX, x) * Axis(N.Vector3.UnitZ, z) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { Q = a.Q * b.Q };
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.V, q.Q));
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        /// <summary>
        /// Math.Clamp throws ArgumentException when min is above max. The engine's Mathf.Clamp
        /// returns a bound instead: Clamp(5, 3, 1) gives 1 there.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }
}
