// Stand-in for Unity's Mathf (engine stand-in).
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }

		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }

		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

		public static float Round(float f) { return (float)Math.Round(f); }

		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}
}
