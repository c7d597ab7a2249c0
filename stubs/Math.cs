// Stand-in for the game engine's (UnityEngine's) math types: only the members the scripts in src/
// call, plus the few the stand-in's physics needs. Angles are in radians.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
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

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var offset = target - current;
            var distance = offset.magnitude;
            return distance <= maxDistanceDelta ? target : current + offset * (maxDistanceDelta / distance);
        }

        // Turns current toward target by at most maxRadiansDelta; its length moves toward the
        // target's by at most maxMagnitudeDelta.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            Vector3 from = current.normalized, to = target.normalized;
            var cos = Math.Clamp(Dot(from, to), -1, 1);
            var side = (to - from * cos).normalized;
            if (side.sqrMagnitude == 0)
                side = Cross(from, Math.Abs(from.x) < 0.9f ? right : up).normalized;
            var turn = Math.Min((float)Math.Acos(cos), maxRadiansDelta);
            var length = current.magnitude + Math.Clamp(target.magnitude - current.magnitude, -maxMagnitudeDelta, maxMagnitudeDelta);
            return (from * (float)Math.Cos(turn) + side * (float)Math.Sin(turn)) * length;
        }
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

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            var twice = Vector3.Cross(axis, v) * 2;
            return v + twice * q.w + Vector3.Cross(axis, twice);
        }

        // The shortest turn from one direction to the other; half a turn about a side axis when they
        // are opposite.
        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            Vector3 from = fromDirection.normalized, to = toDirection.normalized;
            var cos = Vector3.Dot(from, to);
            if (cos < -0.99999f)
            {
                var side = Vector3.Cross(from, Math.Abs(from.x) < 0.9f ? Vector3.right : Vector3.up).normalized;
                return new Quaternion(side.x, side.y, side.z, 0);
            }
            var axis = Vector3.Cross(from, to);
            return Normalize(new Quaternion(axis.x, axis.y, axis.z, 1 + cos));
        }

        public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

        // Turns the z axis onto forward, then rolls about it so that y leans toward upwards.
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            var look = forward.normalized;
            var turn = FromToRotation(Vector3.forward, look);
            var up = (upwards - look * Vector3.Dot(upwards, look)).normalized;
            if (up.sqrMagnitude == 0)
                return turn;
            var turnedUp = turn * Vector3.up;
            var roll = Vector3.Dot(turnedUp, up) < -0.99999f ? new Quaternion(look.x, look.y, look.z, 0) : FromToRotation(turnedUp, up);
            return roll * turn;
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            var cos = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
            var sign = cos < 0 ? -1 : 1;
            cos *= sign;
            float wa = 1 - t, wb = t;
            if (cos < 0.9995f)
            {
                var angle = (float)Math.Acos(cos);
                wa = (float)(Math.Sin(wa * angle) / Math.Sin(angle));
                wb = (float)(Math.Sin(wb * angle) / Math.Sin(angle));
            }
            wb *= sign;
            return Normalize(new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w));
        }

        static Quaternion Normalize(Quaternion q)
        {
            var length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);

        // A critically damped spring over this frame's time: target + (c + (v + w c) t) e^(-w t)
        // with c the distance to target and w = 2 / smoothTime; currentVelocity keeps its slope.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            var omega = 2 / Math.Max(0.0001f, smoothTime);
            var t = Time.deltaTime;
            var change = current - target;
            var decay = (float)Math.Exp(-omega * t);
            var slope = currentVelocity + omega * change;
            currentVelocity = (currentVelocity - omega * slope * t) * decay;
            // Has no maxSpeed limit and no check against passing the target, unlike Unity, which
            // clamps the change to maxSpeed times smoothTime and returns the target when the
            // result would pass it.
            return target + (change + slope * t) * decay;
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>
        /// Can return min but never max, unlike Unity's float Range, which includes both ends.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black => new Color { a = 1 };
        public static Color red => new Color { r = 1, a = 1 };

        /// <summary>
        /// Prints each channel as its shortest float text, such as RGBA(0, 0, 0, 1) for black,
        /// unlike Unity, which prints three decimals.
        /// </summary>
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}
