// Stand-in for the maker's plugin kit: the game network (leaderboards, achievements); no account.
using UnityEngine;

namespace RRPlugin
{
	public class RRGameNetwork
	{
		public void Login()
		{
			EngineHost.Output("game network: login: not signed in");
		}

		public void ReportLeaderboardScore(long score, string leaderboardId)
		{
			EngineHost.Output("game network: report " + score + " to " + leaderboardId);
		}

		public void ResetAchievements()
		{
			EngineHost.Output("game network: reset achievements");
		}

		public void ShowLeaderboard(string leaderboardId)
		{
			EngineHost.Output("game network: show leaderboard " + leaderboardId);
		}
	}
}
