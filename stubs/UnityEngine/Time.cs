// Stand-in for Unity's UnityEngine.Time: a fixed step of 1/60 s a frame, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameStep = 1f / 60f;

		private static double s_Time;
		private static double s_UnscaledTime;
		private static double s_FixedTime;
		private static double s_LevelLoadTime;
		private static float s_DeltaTime;
		private static float s_TimeScale = 1f;
		private static float s_FixedDeltaTime = FrameStep;
		private static int s_FrameCount;
		private static bool s_InFixedStep;
		internal static long s_FixedSteps;

		public static float time { get { return s_InFixedStep ? (float)s_FixedTime : (float)s_Time; } }
		public static float deltaTime { get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; } }
		/// <summary>
		/// Gives the last frame's step as it is, while Unity's is smoothed over several frames.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return FrameStep; } }
		public static float fixedTime { get { return (float)s_FixedTime; } }
		/// <summary>
		/// Unity's value follows the real clock; this one advances only by a fixed 1/60 s for each
		/// frame begun, so it stands still within a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
		public static int frameCount { get { return s_FrameCount; } }
		public static bool inFixedTimeStep { get { return s_InFixedStep; } }

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void BeginFrame()
		{
			s_FrameCount++;
			s_UnscaledTime += FrameStep;
			s_DeltaTime = FrameStep * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static bool NextFixedStep()
		{
			if (s_FixedTime + s_FixedDeltaTime > s_Time + 1E-06)
				return false;
			s_FixedTime += s_FixedDeltaTime;
			s_FixedSteps++;
			s_InFixedStep = true;
			return true;
		}

		internal static void EndFixedStep()
		{
			s_InFixedStep = false;
		}

		internal static void LevelLoaded()
		{
			s_LevelLoadTime = s_Time;
		}
	}
}
