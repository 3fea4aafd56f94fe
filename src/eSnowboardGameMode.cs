namespace EldaDor
{
	/// <summary>
	/// The game modes. The three course types come first with fixed values (the multiplayer screen and the match
	/// server send them as ints); Any stands for "any course type" when joining a match.
	/// </summary>
	public enum eSnowboardGameMode { Freestyle = 0, BigAir = 1, Halfpipe = 2, Any = 3, Multiplayer, Tutorial }
}
