// Stand-in for the maker's gameplay framework: the results of a finished game.
using System.Collections.Generic;
using EldaDor;

namespace RR_GameplayFramework
{
	public class RRGameResults
	{
		public List<RRPlayerResults> PlayerStateList = new List<RRPlayerResults>();
		public bool didTimeRunOut;
		public eSnowboardGameMode gameMode;
		public bool isMatchComplete;
		public bool isMultiplayerGame;
		public bool isPrivateMatch;
		public string levelID;
		public string levelName;
	}
}
