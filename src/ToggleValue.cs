namespace EldaDor
{
	/// <summary>An on/off setting. For the leaderboard setting OFF (0) means the local boards.</summary>
	public enum ToggleValue { OFF, ON }
}
