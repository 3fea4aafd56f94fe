namespace EldaDor
{
	/// <summary>Whether the menus or a course are running.</summary>
	public enum GameState { UI, Game }
}
