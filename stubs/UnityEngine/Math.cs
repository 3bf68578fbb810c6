// Stand-in for Unity's math types: Y up, forward +Z, left-handed, angles in degrees.
using System;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        (this.x, this.y, this.z) = (x, y, z);
    }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3();

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => inDirection - inNormal * (2f * (inDirection.x * inNormal.x + inDirection.y * inNormal.y + inDirection.z * inNormal.z));

    internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector2
{
}

public struct Quaternion
{
    private const float Degrees = 180f / MathF.PI;
    private float x, y, z, w;

    // Euler turns about Z, then X, then Y.
    internal Vector3 eulerAngles => new Vector3(
        Wrap(MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f))),
        Wrap(MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y))),
        Wrap(MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z))));

    public static Quaternion Euler(float x, float y, float z)
    {
        var (sx, cx) = MathF.SinCos(x / Degrees / 2f);
        var (sy, cy) = MathF.SinCos(y / Degrees / 2f);
        var (sz, cz) = MathF.SinCos(z / Degrees / 2f);
        return new Quaternion { x = cy * sx * cz + sy * cx * sz, y = sy * cx * cz - cy * sx * sz, z = cy * cx * sz - sy * sx * cz, w = cy * cx * cz + sy * sx * sz };
    }

    public static Quaternion LookRotation(Vector3 forward)
    {
        Vector3 direction = forward.normalized;
        return Euler(-MathF.Asin(direction.y) * Degrees, MathF.Atan2(direction.x, direction.z) * Degrees, 0f);
    }

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        var axis = new Vector3(rotation.x, rotation.y, rotation.z);
        Vector3 twice = Vector3.Cross(axis, point) * 2f;
        return point + twice * rotation.w + Vector3.Cross(axis, twice);
    }

    private static float Wrap(float radians) => (radians * Degrees % 360f + 360f) % 360f;
}

public static class Mathf
{
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1f)
    {
        (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public struct LayerMask
{
    private int mask;

    public static implicit operator int(LayerMask layerMask) => layerMask.mask;
    public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
}

public struct Keyframe
{
    public float time, value;

    public Keyframe(float time, float value)
    {
        (this.time, this.value) = (time, value);
    }
}

public class AnimationCurve
{
    public readonly Keyframe[] keys;

    public AnimationCurve(params Keyframe[] keys)
    {
        this.keys = keys;
    }

    public int length => keys.Length;

    // Keys made from a time and a value have flat tangents: the curve eases between them.
    public float Evaluate(float time)
    {
        int next = Array.FindIndex(keys, key => key.time > time);
        if (next <= 0)
        {
            return length == 0 ? 0f : keys[next < 0 ? length - 1 : 0].value;
        }
        Keyframe from = keys[next - 1], to = keys[next];
        float t = (time - from.time) / (to.time - from.time);
        return from.value + (to.value - from.value) * t * t * (3f - 2f * t);
    }
}
