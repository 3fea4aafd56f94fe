// Stand-in for Unity's Screen (engine stand-in): a 1280x720 device.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }

		public static int height { get { return 720; } }
	}
}
