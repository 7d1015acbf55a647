// Stand-in for Unity (UnityEngine): Mathf, Color, Ray, LayerMask, Random.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180f / PI;
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Abs(float v) { return Math.Abs(v); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	}

	public struct Ray
	{
		Vector3 mOrigin, mDirection;
		public Ray(Vector3 origin, Vector3 direction) { mOrigin = origin; mDirection = direction.normalized; }
		public Vector3 origin { get { return mOrigin; } }
		public Vector3 direction { get { return mDirection; } }
	}

	public struct LayerMask
	{
		int mMask;
		public static implicit operator int(LayerMask mask) { return mask.mMask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { mMask = mask }; }
	}

	// Seedable (Random.seed); Range(int, int) excludes the top, Range(float, float) does not.
	public static class Random
	{
		static int sSeed = Environment.TickCount;
		static System.Random sRandom = new System.Random(sSeed);
		/// <summary>
		/// Setting the seed starts a new System.Random, so a seed gives other numbers here than
		/// Unity's own generator would give for the same seed.
		/// </summary>
		public static int seed { get { return sSeed; } set { sSeed = value; sRandom = new System.Random(value); } }
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max > min ? sRandom.Next(min, max) : min; }
	}
}
