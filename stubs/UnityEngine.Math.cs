// Stand-in for the Unity engine's math, time, input and app services, not the engine: Vector3 and
// Quaternion with real math, Mathf, Random, Time, Input, Application, PlayerPrefs and Resources, with only
// the members that the project's scripts, its tests and its example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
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

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // The engine's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => about(0, 1, 0, y) * about(1, 0, 0, x) * about(0, 0, 1, z);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        static Quaternion about(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        // Faces along forward, kept upright.
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            if (f.magnitude == 0) return identity;
            return Euler(-degrees(Math.Asin(f.y)), degrees(Math.Atan2(f.x, f.z)), 0);
        }

        // Degrees, each 0..360.
        public Vector3 eulerAngles => new Vector3(
            degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
            degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float degrees(double radians)
        {
            float d = (float)(radians * 180 / Math.PI) % 360;
            return d < 0 ? d + 360 : d;
        }

        static float dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

        static Quaternion blend(Quaternion a, float wa, Quaternion b, float wb) =>
            new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);

        // The shorter way round, normalized.
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            Quaternion q = blend(a, 1 - t, b, dot(a, b) < 0 ? -t : t);
            float length = (float)Math.Sqrt(dot(q, q));
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float cos = dot(a, b);
            float sign = cos < 0 ? -1 : 1;
            cos *= sign;
            if (cos > 0.9995f) return Lerp(a, b, t);
            double angle = Math.Acos(cos);
            double sin = Math.Sin(angle);
            return blend(a, (float)(Math.Sin((1 - t) * angle) / sin), b, sign * (float)(Math.Sin(t * angle) / sin));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        // The shortest signed turn from current to target, in degrees: -180..180.
        public static float DeltaAngle(float current, float target)
        {
            float delta = (target - current) % 360;
            if (delta > 180) delta -= 360;
            else if (delta <= -180) delta += 360;
            return delta;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// This uses System.Random, so a given seed gives a different sequence from the one Unity's
        /// generator gives for the same seed.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);

        // The upper bound is excluded.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode released;

        /// <summary>
        /// Only one key can be released per frame here, while Unity reports each key lifted in a
        /// frame.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => key == released;

        // Host: the key is released during the next frame.
        public static void ReleaseKey(KeyCode key) => released = key;
    }

    public static class Application
    {
        // Host: Quit was called.
        public static bool hasQuit { get; internal set; }

        public static void Quit() => hasQuit = true;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Resources
    {
        // The art isn't shipped: a blank placeholder named by the path, kept out of the scene as an asset.
        public static Object Load(string path)
        {
            // Every call makes a new object, even for a path with nothing behind it; Unity returns
            // null for such a path and the same asset on repeated loads.
            GameObject placeholder = new GameObject(path);
            Scene.objects.Remove(placeholder);
            return placeholder;
        }
    }
}
