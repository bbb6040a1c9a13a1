// Stand-in for the Unity engine's math types (not Unity's code): vectors, colours, matrices,
// Mathf and Random, with the members the game's scripts call.
using System;
using System.Globalization;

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

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return "(" + Mathf.Format(x) + ", " + Mathf.Format(y) + ")";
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

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public override string ToString()
        {
            return "(" + Mathf.Format(x) + ", " + Mathf.Format(y) + ", " + Mathf.Format(z) + ")";
        }
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity
        {
            // The stub quaternion holds no components, so identity is an empty value, while
            // Unity's identity is the rotation (0, 0, 0, 1).
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color clear
        {
            get { return new Color(0, 0, 0, 0); }
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return "RGBA(" + Mathf.Format(r) + ", " + Mathf.Format(g) + ", " + Mathf.Format(b) + ", " + Mathf.Format(a) + ")";
        }
    }

    /// <summary>
    /// A translation and scale, as Transform builds them (rotation is not applied).
    /// </summary>
    public struct Matrix4x4
    {
        private Vector3 translation;
        private Vector3 scale;

        public static Matrix4x4 identity
        {
            get { return TranslateScale(Vector3.zero, new Vector3(1, 1, 1)); }
        }

        internal static Matrix4x4 TranslateScale(Vector3 t, Vector3 s)
        {
            return new Matrix4x4 { translation = t, scale = s };
        }

        internal Vector3 Scale
        {
            get { return scale; }
        }

        public Vector3 MultiplyPoint(Vector3 v)
        {
            return new Vector3(scale.x * v.x + translation.x, scale.y * v.y + translation.y, scale.z * v.z + translation.z);
        }

        internal Matrix4x4 Inverse
        {
            get { return TranslateScale(InversePoint(Vector3.zero), new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z)); }
        }

        internal Vector3 InversePoint(Vector3 v)
        {
            return new Vector3((v.x - translation.x) / scale.x, (v.y - translation.y) / scale.y, (v.z - translation.z) / scale.z);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Sin(float f)
        {
            return (float)Math.Sin(f);
        }

        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }

        internal static string Format(float f)
        {
            return Math.Round(f, 2).ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 0, so runs repeat the same draws until InitState is called,
        /// while Unity seeds its generator differently on start-up.
        /// </summary>
        private static System.Random random = new System.Random(0);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned here, while Unity's float
            // Range can return max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
