// Stand-in for the maker's gameplay framework: the game to start when the next course loads.
namespace RR_GameplayFramework
{
	public class RRGameStartInfo
	{
		/// <summary>Name of the game-mode object created when the game starts.</summary>
		public string GameModePrefab;
		/// <summary>Scene loaded when the game ends.</summary>
		public string GameOverScene;
		/// <summary>Scene loaded when the player quits the game.</summary>
		public string GameQuitScene;
		public bool IsMultiplayer;
	}
}
