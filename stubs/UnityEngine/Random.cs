// Stand-in for the game engine (UnityEngine): random numbers, all drawn from one generator that
// Engine.Seed seeds. Range of ints excludes max; Range of floats and value include both ends.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random(0);

		internal static void Seed(int seed)
		{
			generator = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			// Scaled so that 1 can come out as well, as the engine's value does.
			get { return (float)Math.Min(1.0, generator.NextDouble() * (1.0 + 1e-7)); }
		}

		public static Vector3 insideUnitSphere
		{
			get {
				while (true) {
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) {
						return v;
					}
				}
			}
		}
	}
}
