// Stands in for the Unity engine: Time, advanced by the frame loop by a fixed step so runs repeat.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		/// <summary>Follows the frame loop rather than the clock, so runs repeat.</summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }

		internal static void Advance(float step)
		{
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void EndFrame() { frameCount++; }

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
