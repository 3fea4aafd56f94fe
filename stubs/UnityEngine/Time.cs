// Stand-in for Unity's Time (engine stand-in): 60 frames per second of game time.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		static int frames;

		public static float timeScale { get; set; } = 1f;

		public static float deltaTime { get { return 1f / 60f * timeScale; } }

		public static float time { get { return (float)now; } }

		public static int frameCount { get { return frames; } }

		internal static void Advance()
		{
			frames++;
			now += deltaTime;
		}

		internal static void Reset()
		{
			now = 0;
			frames = 0;
			timeScale = 1f;
		}
	}
}
