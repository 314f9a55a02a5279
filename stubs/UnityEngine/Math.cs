// Stand-in for the Unity engine: its math types, with Unity's conventions (degrees, left-handed
// axes with y up and z forward, Euler angles applied z, then x, then y, each read back in [0, 360)).
using System.Globalization;

namespace UnityEngine {
  public struct Vector2 {
    public float x;
    public float y;

    public Vector2(float x, float y) {
      this.x = x;
      this.y = y;
    }
  }

  public struct Vector3 {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
    // Too short a vector normalizes to zero, as in Unity.
    public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    public static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }
  }

  public struct Quaternion {
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w) {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      Vector3 n = axis.normalized;
      float half = angle * Mathf.Deg2Rad / 2;
      float s = Mathf.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, System.MathF.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z) {
      return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    // Keeps world up: yaw and pitch turn forward onto the given direction, with no roll.
    public static Quaternion LookRotation(Vector3 forward) {
      Vector3 f = forward.normalized;
      return Euler(-System.MathF.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg, System.MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    // Reads the rotation matrix of Euler's order back: y * x * z.
    public Vector3 eulerAngles {
      get {
        float m12 = 2 * (y * z - w * x);
        float pitch = System.MathF.Asin(Mathf.Clamp(-m12, -1, 1));
        float yaw, roll;
        if (Mathf.Abs(m12) < 0.9999f) {
          yaw = System.MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
          roll = System.MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
        }
        else {
          yaw = System.MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
          roll = 0;
        }
        return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
      }
    }

    static float Degrees(float radians) {
      float d = Mathf.Repeat(radians * Mathf.Rad2Deg, 360);
      return d < 360 ? d : 0;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
      return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      Vector3 u = new Vector3(q.x, q.y, q.z);
      Vector3 t = Vector3.Cross(u, v) * 2;
      return v + t * q.w + Vector3.Cross(u, t);
    }
  }

  public static class Mathf {
    public const float Deg2Rad = (float)(System.Math.PI / 180);
    public const float Rad2Deg = (float)(180 / System.Math.PI);

    public static float Abs(float f) { return System.Math.Abs(f); }
    // Zero counts as positive.
    public static float Sign(float f) { return f >= 0 ? 1 : -1; }
    public static float Min(float a, float b) { return a < b ? a : b; }
    public static float Clamp(float value, float min, float max) {
      if (value < min) {
        return min;
      }
      return value > max ? max : value;
    }
    public static float Clamp01(float value) { return Clamp(value, 0, 1); }
    public static float Repeat(float t, float length) {
      return Clamp(t - System.MathF.Floor(t / length) * length, 0, length);
    }
    public static float Sqrt(float f) { return System.MathF.Sqrt(f); }
    public static float Sin(float f) { return System.MathF.Sin(f); }
    public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
  }

  // GUI space: origin at the top left, y down.
  public struct Rect {
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect(float x, float y, float width, float height) {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }

    public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

    public bool Contains(Vector2 point) {
      return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }
  }

  public struct Bounds {
    public Vector3 size;
  }

  public struct Color {
    public float r;
    public float g;
    public float b;
    public float a;

    public Color(float r, float g, float b, float a) {
      this.r = r;
      this.g = g;
      this.b = b;
      this.a = a;
    }

    public static Color black { get { return new Color(0, 0, 0, 1); } }

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
  }
}
