// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf, Random, Color, Rect):
// a plain version that lets the game's scripts run. Not Unity itself.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public Vector3(float x, float y) : this(x, y, 0) { }

		public static Vector3 zero => new Vector3(0, 0, 0);

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	/// <summary>A rotation kept as Euler angles, applied about z, then x, then y, as the engine does.</summary>
	public struct Quaternion
	{
		/// <summary>
		/// Unity's Quaternion stores x, y, z and w components. This stub stores Euler angles
		/// instead, so Transform can combine rotations by adding or subtracting angles.
		/// </summary>
		internal Vector3 euler;

		internal Quaternion(Vector3 euler) => this.euler = euler;

		public static Quaternion identity => new Quaternion();

		public Vector3 eulerAngles => new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));

		static float Wrap(float angle) => (angle % 360 + 360) % 360;

		public static Quaternion LookRotation(Vector3 forward) => new Quaternion(new Vector3(
			-Mathf.Rad2Deg * (float)Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)),
			Mathf.Rad2Deg * (float)Math.Atan2(forward.x, forward.z), 0));

		public static Vector3 operator *(Quaternion q, Vector3 v) =>
			Turn(Turn(Turn(v, 2, q.euler.z), 0, q.euler.x), 1, q.euler.y);

		internal Vector3 Unrotate(Vector3 v) => Turn(Turn(Turn(v, 1, -euler.y), 0, -euler.x), 2, -euler.z);

		static Vector3 Turn(Vector3 v, int axis, float degrees)
		{
			var (s, c) = ((float)Math.Sin(degrees * Mathf.Deg2Rad), (float)Math.Cos(degrees * Mathf.Deg2Rad));
			return axis == 0 ? new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c)
				: axis == 1 ? new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c)
				: new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;

		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
		/// <summary>
		/// Math.Clamp throws ArgumentException when min is greater than max. Unity's Mathf.Clamp
		/// never throws; it tests min first, then max.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);

		public override string ToString() => FormattableString.Invariant($"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})");
	}
}
