// Stand-in for Unity's UnityEngine.Random: a xorshift128 generator seeded from the clock, as Unity's is; Range(int, int) excludes max, Range(float, float) includes it.
using System;

namespace UnityEngine
{
	public static class Random
	{
		[Serializable]
		public struct State
		{
			internal uint s0;
			internal uint s1;
			internal uint s2;
			internal uint s3;
		}

		private static int s_Seed = (int)DateTime.Now.Ticks;
		private static State s_State = Seeded(s_Seed);

		private static State Seeded(int seed)
		{
			State s;
			s.s0 = (uint)seed;
			s.s1 = s.s0 * 1812433253u + 1u;
			s.s2 = s.s1 * 1812433253u + 1u;
			s.s3 = s.s2 * 1812433253u + 1u;
			return s;
		}

		private static uint Next()
		{
			uint t = s_State.s0 ^ (s_State.s0 << 11);
			s_State.s0 = s_State.s1;
			s_State.s1 = s_State.s2;
			s_State.s2 = s_State.s3;
			s_State.s3 = s_State.s3 ^ (s_State.s3 >> 19) ^ t ^ (t >> 8);
			return s_State.s3;
		}

		public static void InitState(int seed)
		{
			s_Seed = seed;
			s_State = Seeded(seed);
		}

		public static int seed
		{
			get { return s_Seed; }
			set { InitState(value); }
		}

		public static State state
		{
			get { return s_State; }
			set { s_State = value; }
		}

		public static float value
		{
			get { return (Next() & 0x7FFFFFu) / 8388607f; }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			if (max > min)
				return min + (int)(Next() % (uint)((long)max - min));
			return min - (int)(Next() % (uint)((long)min - max));
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float angle = value * Mathf.PI * 2f;
				float r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
			}
		}
	}
}
