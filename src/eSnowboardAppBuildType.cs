namespace EldaDor
{
	/// <summary>The build: the free Lite one (fewer courses, multiplayer as an upgrade) or the full game.</summary>
	public enum eSnowboardAppBuildType { Lite, Full }
}
