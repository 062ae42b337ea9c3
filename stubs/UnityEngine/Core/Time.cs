// Stand-in for UnityEngine.Time: frame time advanced by the player loop.
using System.Diagnostics;

namespace UnityEngine
{
	public class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static float s_deltaTime, s_unscaledDeltaTime, s_time, s_unscaledTime;
		internal static bool s_inFixedStep;

		public static float deltaTime => s_inFixedStep ? fixedDeltaTime : s_deltaTime;
		public static float unscaledDeltaTime => s_unscaledDeltaTime;
		/// <summary>
		/// Inside FixedUpdate this stays the frame's time here; Unity returns fixedTime there.
		/// </summary>
		public static float time => s_time;
		public static float unscaledTime => s_unscaledTime;
		public static float realtimeSinceStartup => (float)s_clock.Elapsed.TotalSeconds;
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;

		internal static void BeginFrame(float dt)
		{
			frameCount++;
			s_unscaledDeltaTime = dt;
			s_unscaledTime += dt;
			s_deltaTime = System.Math.Min(dt, maximumDeltaTime) * timeScale;
			s_time += s_deltaTime;
		}
		internal static void Reset()
		{
			s_deltaTime = s_unscaledDeltaTime = s_time = s_unscaledTime = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
