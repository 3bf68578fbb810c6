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

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

/// <summary>
/// Empty in this stub; Unity's Vector2 has x, y and vector maths.
/// </summary>
public struct Vector2
{
}

// Held as Unity's Euler angles, which turn about Z, then X, then Y.
public struct Quaternion
{
    private const float Degrees = 180f / MathF.PI;
    private float x, y, z;

    /// <summary>
    /// Returns the stored angles wrapped into [0, 360); Unity derives them from the rotation and
    /// may give another equal set, such as (80, 180, 180) for Euler(100, 0, 0).
    /// </summary>
    internal Vector3 eulerAngles => new Vector3(Wrap(x), Wrap(y), Wrap(z));

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };

    public static Quaternion LookRotation(Vector3 forward) => Euler(-MathF.Asin(forward.normalized.y) * Degrees, MathF.Atan2(forward.x, forward.z) * Degrees, 0f);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        var (sx, cx) = MathF.SinCos(rotation.x / Degrees);
        var (sy, cy) = MathF.SinCos(rotation.y / Degrees);
        var (sz, cz) = MathF.SinCos(rotation.z / Degrees);
        point = new Vector3(point.x * cz - point.y * sz, point.x * sz + point.y * cz, point.z);
        point = new Vector3(point.x, point.y * cx - point.z * sx, point.y * sx + point.z * cx);
        return new Vector3(point.x * cy + point.z * sy, point.y, point.z * cy - point.x * sy);
    }

    private static float Wrap(float degrees) => (degrees % 360f + 360f) % 360f;
}

/// <summary>
/// Only an int Clamp here; Unity's Mathf also clamps floats.
/// </summary>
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

    // Eases between keys, as their flat tangents do.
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
