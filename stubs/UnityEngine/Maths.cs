/*
 * Stand-in for the game engine, not the engine itself: vectors, rotations, colours and the maths
 * helpers that the scripts call.
 */
using System;

namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2(float _x, float _y) {
			x = _x;
			y = _y;
		}

		public static implicit operator Vector3(Vector2 _v) {
			return new Vector3(_v.x, _v.y, 0f);
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3(float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		internal float this[int _i] {
			get { return _i == 0 ? x : _i == 1 ? y : z; }
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
		public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
		public static Vector3 operator -(Vector3 _a) { return new Vector3(-_a.x, -_a.y, -_a.z); }
		public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }
		public static Vector3 operator /(Vector3 _a, float _d) { return new Vector3(_a.x / _d, _a.y / _d, _a.z / _d); }
		public static bool operator ==(Vector3 _a, Vector3 _b) { return (_a - _b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 _a, Vector3 _b) { return !(_a == _b); }

		public override bool Equals(object _o) { return _o is Vector3 && this == (Vector3)_o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public static float Distance(Vector3 _a, Vector3 _b) {
			return (_a - _b).magnitude;
		}

		public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t) {
			return _a + (_b - _a) * Mathf.Clamp01(_t);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Vector4 {

		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float _x, float _y, float _z, float _w) {
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		public void Set(float _x, float _y, float _z, float _w) {
			this = new Vector4(_x, _y, _z, _w);
		}
	}

	public struct Quaternion {

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float _x, float _y, float _z, float _w) {
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		static Quaternion Axis(float _degrees, float _x, float _y, float _z) {
			float half = _degrees * Mathf.Deg2Rad * 0.5f;
			float s = (float)Math.Sin(half);
			return new Quaternion(_x * s, _y * s, _z * s, (float)Math.Cos(half));
		}

		// Turns about z, then x, then y, as the engine does.
		public static Quaternion Euler(float _x, float _y, float _z) {
			return Axis(_y, 0f, 1f, 0f) * Axis(_x, 1f, 0f, 0f) * Axis(_z, 0f, 0f, 1f);
		}

		// A zero direction gives no rotation.
		public static Quaternion LookRotation(Vector3 _forward) {
			if (_forward == Vector3.zero) {
				return identity;
			}
			Vector3 f = _forward / _forward.magnitude;
			float yaw = (float)(Math.Atan2(f.x, f.z) / Mathf.Deg2Rad);
			float pitch = (float)(Math.Asin(-f.y) / Mathf.Deg2Rad);
			return Euler(pitch, yaw, 0f);
		}

		public static Quaternion Inverse(Quaternion _q) {
			return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w);
		}

		public static Quaternion operator *(Quaternion _a, Quaternion _b) {
			return new Quaternion(
				_a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
				_a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
				_a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
				_a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
		}

		public static Vector3 operator *(Quaternion _q, Vector3 _v) {
			Quaternion p = _q * new Quaternion(_v.x, _v.y, _v.z, 0f) * Inverse(_q);
			return new Vector3(p.x, p.y, p.z);
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float _r, float _g, float _b, float _a = 1f) {
			r = _r;
			g = _g;
			b = _b;
			a = _a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		public static Color Lerp(Color _a, Color _b, float _t) {
			_t = Mathf.Clamp01(_t);
			return new Color(Mathf.Lerp(_a.r, _b.r, _t), Mathf.Lerp(_a.g, _b.g, _t), Mathf.Lerp(_a.b, _b.b, _t), Mathf.Lerp(_a.a, _b.a, _t));
		}

		public static bool operator ==(Color _a, Color _b) {
			float dr = _a.r - _b.r, dg = _a.g - _b.g, db = _a.b - _b.b, da = _a.a - _b.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-10f;
		}

		public static bool operator !=(Color _a, Color _b) { return !(_a == _b); }

		public override bool Equals(object _o) { return _o is Color && this == (Color)_o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }

		public static implicit operator Color(Vector4 _v) {
			return new Color(_v.x, _v.y, _v.z, _v.w);
		}
	}

	public static class Mathf {

		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Sin(float _f) {
			return (float)Math.Sin(_f);
		}

		public static float Clamp01(float _f) {
			return _f < 0f ? 0f : _f > 1f ? 1f : _f;
		}

		public static float Lerp(float _a, float _b, float _t) {
			return _a + (_b - _a) * Clamp01(_t);
		}
	}

	public static class Random {

		static System.Random s_random = new System.Random();

		// The top is excluded.
		public static int Range(int _min, int _max) {
			return s_random.Next(_min, _max);
		}
	}
}
