// Stand-in for the Unity engine (UnityEngine): math and geometry values (Mathf, Vector2, Vector3, Quaternion, Color, Rect, Bounds, Ray).
using System;
using System.Globalization;

namespace UnityEngine {

	// Numbers in ToString as Unity prints them: invariant culture, and no "-0.0" for values that round to zero.
	static class UnityNumberFormat {
		internal static string N(float f, string format) {
			string s = f.ToString(format, CultureInfo.InvariantCulture);
			return s.StartsWith("-") && s.Trim('-', '0', '.').Length == 0 ? s.Substring(1) : s;
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }

		// 1 for zero and positive numbers, as Unity.
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		// Halves round to the even number (System.Math.Round), as Unity.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Clamp(float value, float min, float max) {
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static int Clamp(int value, int min, int max) {
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }
		public static Vector2 down { get { return new Vector2(0f, -1f); } }
		public static Vector2 right { get { return new Vector2(1f, 0f); } }
		public static Vector2 left { get { return new Vector2(-1f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return Normalize(this); } }

		public static Vector3 Normalize(Vector3 v) {
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return LerpUnclamped(a, b, Mathf.Clamp01(t)); }

		static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) {
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 delta = target - current;
			float dist = delta.magnitude;
			if (dist <= maxDistanceDelta || dist == 0f) return target;
			return current + delta / dist * maxDistanceDelta;
		}

		// Spherical: the direction turns at a steady angle and the length goes linearly from |a| to |b|.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Mathf.Clamp01(t);
			double ma = a.magnitude, mb = b.magnitude;
			if (ma < 1e-6 || mb < 1e-6) return LerpUnclamped(a, b, t);
			Vector3 na = a / (float)ma, nb = b / (float)mb;
			double dot = Math.Max(-1.0, Math.Min(1.0, (double)Dot(na, nb)));
			double theta = Math.Acos(dot);
			if (theta < 1e-5) return LerpUnclamped(a, b, t);
			float length = (float)(ma + (mb - ma) * t);
			Vector3 dir;
			if (Math.PI - theta < 1e-5) {
				// Opposite directions: turn about any axis perpendicular to a.
				Vector3 axis = Cross(na, Vector3.right);
				if (axis.sqrMagnitude < 1e-6f) axis = Cross(na, Vector3.up);
				dir = Quaternion.AngleAxis((float)(theta * t) * Mathf.Rad2Deg, axis) * na;
			} else {
				double s = Math.Sin(theta);
				dir = na * (float)(Math.Sin((1 - t) * theta) / s) + nb * (float)(Math.Sin(t * theta) / s);
			}
			return dir.normalized * length;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) {
			return other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		/// <summary>
		/// The hash differs from Unity's own formula. Because HashCode.Combine is seeded per
		/// process, it also differs from one run to the next.
		/// </summary>
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }

		public override string ToString() {
			return "(" + UnityNumberFormat.N(x, "F1") + ", " + UnityNumberFormat.N(y, "F1") + ", " + UnityNumberFormat.N(z, "F1") + ")";
		}
	}

	// Rotations. Euler angles are degrees, applied z first, then x, then y (Unity's order).
	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion Euler(float x, float y, float z) {
			double hx = x * Math.PI / 360.0, hy = y * Math.PI / 360.0, hz = z * Math.PI / 360.0;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);
			// qy * qx * qz
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		// The angles Euler takes back, in degrees from 0 to 360.
		public Vector3 eulerAngles {
			get {
				double ax = Math.Asin(Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z))));
				double ay = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
				double az = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
		}

		static float Degrees(double radians) { double d = radians * 180.0 / Math.PI; return (float)(d < 0 ? d + 360.0 : d); }

		public static Quaternion AngleAxis(float angle, Vector3 axis) {
			double m = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
			if (m < 1e-6) return identity;
			double h = angle * Math.PI / 360.0;
			double s = Math.Sin(h) / m;
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		// Turns +z to forward, with +y as close to upwards as it can be.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			Vector3 f = forward.normalized;
			// A zero forward vector gives identity here with no message. Unity also returns
			// identity, but it logs that the viewing vector is zero.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-10f) {
				// upwards is along forward: pick another one.
				r = Vector3.Cross(Math.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return FromBasis(r, u, f);
		}

		// The rotation whose matrix has columns r, u, f.
		static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f) {
			double m00 = r.x, m01 = u.x, m02 = f.x;
			double m10 = r.y, m11 = u.y, m12 = f.y;
			double m20 = r.z, m21 = u.z, m22 = f.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0) {
				double s = Math.Sqrt(trace + 1.0) * 2;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			} else if (m00 > m11 && m00 > m22) {
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			} else if (m11 > m22) {
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			} else {
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return NormalizeOrIdentity(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		// Unit length; a zero quaternion (e.g. new Quaternion(0,0,0,0)) becomes identity.
		internal static Quaternion NormalizeOrIdentity(Quaternion q) {
			double n = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
			if (n < 1e-10) return identity;
			return new Quaternion((float)(q.x / n), (float)(q.y / n), (float)(q.z / n), (float)(q.w / n));
		}

		public static Quaternion Inverse(Quaternion q) {
			double n = (double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w;
			if (n < 1e-20) return q;
			return new Quaternion((float)(-q.x / n), (float)(-q.y / n), (float)(-q.z / n), (float)(q.w / n));
		}

		// Clamped, along the shorter way, normalized.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float sign = Dot(a, b) < 0f ? -1f : 1f;
			float u = 1f - t, v = t * sign;
			return NormalizeOrIdentity(new Quaternion(a.x * u + b.x * v, a.y * u + b.y * v, a.z * u + b.z * v, a.w * u + b.w * v));
		}

		// a * b: rotate by b, then by a.
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
			float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
				(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
				(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

		/// <summary>
		/// Compares each channel exactly. Unity's Color equality converts both colors to Vector4
		/// and compares those, so colors that are only nearly equal also count as equal there.
		/// </summary>
		public static bool operator ==(Color x, Color y) {
			return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		}

		public static bool operator !=(Color x, Color y) { return !(x == y); }

		public override bool Equals(object other) { return other is Color c && this == c; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
	}

	public struct Rect {
		float m_Height;

		/// <summary>
		/// Only height is kept, and x, y and width are dropped. Unity's Rect stores all four values
		/// and exposes each of them.
		/// </summary>
		public Rect(float x, float y, float width, float height) {
			m_Height = height;
		}

		public float height { get { return m_Height; } }
	}

	public struct Ray {
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction) {
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
	}

	// Axis-aligned box.
	public struct Bounds {
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) {
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		// Touching boxes count as intersecting.
		public bool Intersects(Bounds other) {
			Vector3 lo = min, hi = max, olo = other.min, ohi = other.max;
			return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
		}

		// distance: along the ray to where it enters the box; negative when the ray starts inside.
		public bool IntersectRay(Ray ray, out float distance) {
			distance = 0f;
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			double tMin = double.NegativeInfinity, tMax = double.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				double oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
				double di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				double li = i == 0 ? lo.x : i == 1 ? lo.y : lo.z;
				double hi_ = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
				if (Math.Abs(di) < 1e-12) {
					if (oi < li || oi > hi_) return false;
					continue;
				}
				double t1 = (li - oi) / di, t2 = (hi_ - oi) / di;
				if (t1 > t2) { double tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tMin) tMin = t1;
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return false;
			}
			if (tMax < 0) return false;
			distance = (float)tMin;
			return true;
		}
	}
}
