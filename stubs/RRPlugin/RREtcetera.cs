// Stand-in for the maker's device helpers: which device the game runs on (set by the host's --device).
public static class RREtcetera
{
	/// <summary>"phone", "firetv" or "googletv"; the host sets it from --device.</summary>
	public static string Device = "phone";

	public static bool IsAmazonFireTV()
	{
		return Device == "firetv";
	}

	public static bool IsGoogleTV()
	{
		return Device == "googletv";
	}
}
