// Plain stand-in for the Unity engine: vectors, rotations, colours and the math helpers the game uses.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal Num.Vector3 Sys => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        Num.Quaternion Sys => new Num.Quaternion(x, y, z, w);
        static Quaternion From(Num.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity turns z first, then x, then y: the same order as yaw-pitch-roll.
        public static Quaternion Euler(float x, float y, float z) =>
            From(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion Inverse(Quaternion q) => From(Num.Quaternion.Inverse(q.Sys));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            From(Num.Quaternion.Slerp(a.Sys, b.Sys, Math.Clamp(t, 0, 1)));

        public static Quaternion LookRotation(Vector3 forward)
        {
            Num.Vector3 f = forward.Sys;
            if (f.LengthSquared() < 1e-12f)
                return identity;
            f = Num.Vector3.Normalize(f);
            Num.Vector3 right = Num.Vector3.Cross(Num.Vector3.UnitY, f);
            right = right.LengthSquared() < 1e-12f ? Num.Vector3.UnitX : Num.Vector3.Normalize(right);
            Num.Vector3 up = Num.Vector3.Cross(f, right);
            var m = new Num.Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
            return From(Num.Quaternion.CreateFromRotationMatrix(m));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Sys * b.Sys);
        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Num.Vector3.Transform(v.Sys, q.Sys));
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180;

        public static float Sin(float f) => MathF.Sin(f);

        // Halves go to the even number, as System.Math.Round does.
        public static int RoundToInt(float f) => (int)Math.Round(f);

        public static float Repeat(float t, float length) => Math.Clamp(t - MathF.Floor(t / length) * length, 0, length);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// The same seed gives a different sequence from Unity's, since System.Random is another
        /// generator.
        /// </summary>
        public static void InitState(int seed) => generator = new System.Random(seed);

        // The int form leaves max out; with max not above min it gives min.
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;

        // Both 0 and 1 can come out, as in Unity.
        public static float value => (float)(generator.Next() / (double)(int.MaxValue - 1));
    }
}
