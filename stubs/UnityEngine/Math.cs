// A plain stand-in for Unity's engine: its math, left-handed as Unity's.
using N = System.Numerics;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new();
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 forward => new(0, 0, 1);
    public float sqrMagnitude => Dot(this, this);
    public float magnitude => MathF.Sqrt(sqrMagnitude);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new();
    public float magnitude => MathF.Sqrt(Dot(this, this));
    /// <summary>
    /// A zero vector gets NaN components in this stub, unlike Unity, which sets a vector too small
    /// to normalize to zero.
    /// </summary>
    public void Normalize() => this *= 1 / magnitude;
    public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
}

public struct Quaternion
{
    N.Quaternion q;
    Quaternion(N.Quaternion q) => this.q = q;
    public static Quaternion identity => new(N.Quaternion.Identity);
    public static Quaternion Euler(Vector3 e) => new(N.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad));
    public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), angle * Mathf.Deg2Rad));
    public static Quaternion Inverse(Quaternion a) => new(N.Quaternion.Inverse(a.q));
    public static Quaternion LookRotation(Vector3 f) => Euler(new Vector3(MathF.Atan2(-f.y, new Vector2(f.x, f.z).magnitude), MathF.Atan2(f.x, f.z), 0) * Mathf.Rad2Deg);
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) => new(N.Quaternion.Slerp(from.q, to.q, Math.Min(1, maxDegreesDelta / (MathF.Acos(Math.Min(1, Math.Abs(N.Quaternion.Dot(from.q, to.q)))) * 2 * Mathf.Rad2Deg))));
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
    public static Vector3 operator *(Quaternion a, Vector3 v)
    {
        var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
        return new(r.X, r.Y, r.Z);
    }
}

public static class Mathf
{
    public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Abs(float f) => Math.Abs(f);
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color red => new(1, 0, 0);
    public static Color green => new(0, 1, 0);
    public static Color blue => new(0, 0, 1);
    public static Color white => new(1, 1, 1);
}

public record struct Rect(float x, float y, float width, float height)
{
    public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
}
