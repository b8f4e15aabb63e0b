// Stand-in for the Unity engine (UnityEngine): vectors, rotations, colours, rectangles, rays and the
// small maths and random helpers that the game's scripts call. Rotations use System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity throws for indices outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		/// <summary>
		/// Every vector hashes to 0, unlike Unity, which hashes the components, so hashed
		/// collections put all vectors in one bucket.
		/// </summary>
		public override int GetHashCode() => 0;
		public override string ToString() => string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		internal N.Vector3 Num => new N.Vector3(x, y, z);
	}

	public struct Quaternion
	{
		const float Rad = MathF.PI / 180;
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		N.Quaternion Num => new N.Quaternion(x, y, z, w);
		static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude < 1e-5f) return identity;
			Vector3 f = forward.normalized;
			return Euler(-MathF.Asin(f.y) / Rad, MathF.Atan2(f.x, f.z) / Rad, 0);
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.Num, b.Num, Mathf.Clamp01(t)));
		public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.Num));
		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Num * b.Num);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			N.Vector3 r = N.Vector3.Transform(v.Num, q.Num);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) => MathF.Abs(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static int Min(int a, int b) => a < b ? a : b;
	}

	public static class Random
	{
		/// <summary>
		/// The generator starts from a fixed seed, so each run draws the same numbers until
		/// InitState is called, while Unity seeds it differently on each start.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static void InitState(int seed) => rng = new System.Random(seed);
		/// <summary>The maximum is excluded; an empty range gives min.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, while Unity's float Range
		/// includes both ends.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green => new Color(0, 1, 0);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color red => new Color(1, 0, 0);
		public static Color white => new Color(1, 1, 1);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => string.Format("({0:0}, {1:0}, {2:0}, {3:0})", x, y, width, height);
	}

	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin { get; set; }
		public Vector3 direction { get => dir; set => dir = value.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
	}
}
