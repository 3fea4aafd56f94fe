// Stand-in for the maker's gameplay framework: quality settings (full-resolution scenes).
namespace RR_GameplayFramework
{
	public static class RRQualitySettings
	{
		public static bool UseLowResScene { get { return false; } }

		public static void ResetQualityBias() { }
	}
}
