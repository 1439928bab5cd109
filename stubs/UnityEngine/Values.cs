// Stand-in for the Unity engine (UnityEngine.dll): value types and maths, only what the game calls.
// Written for this project from the game's calls; nothing in it comes from Unity.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
	}

	public struct Quaternion
	{
		// 只保存欧拉角
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0, 0, 0);
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int Abs(int value) => Math.Abs(value);
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Cos(float f) => (float)Math.Cos(f);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		// 整数：不含max
		public static int Range(int min, int max) => generator.Next(min, max);

		/// <summary>
		/// Never returns max because NextDouble stays below 1, unlike Unity's float Range, which
		/// can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}
}
