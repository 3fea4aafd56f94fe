using System;

namespace EldaDor
{
	/// <summary>
	/// Builds the leaderboard requests that ServerManager.UpdateLeaderBoard sends to the score server, as url-encoded
	/// fields. The player is known to the server by the hash of the device id and the server key, so a renamed player
	/// keeps his entries; the name is what the board shows.
	/// </summary>
	public static class SCORE
	{
		public const string BOARD_CAREER = "CAREER";
		public const string BOARD_BEST_COMBO = "BESTCOMBO";

		public static string FormattedGetDataForCareer(string playerName)
		{
			return FormattedGetData(playerName, BOARD_CAREER);
		}

		public static string FormattedGetDataForCombo(string playerName)
		{
			return FormattedGetData(playerName, BOARD_BEST_COMBO);
		}

		public static string FormattedGetDataForTrack(string playerName, string trackKey)
		{
			return FormattedGetData(playerName, trackKey);
		}

		/// <summary>
		/// One post carries the course score, the session's best combo and the career total; the server files them on
		/// the course board, the best combo board and the career board.
		/// </summary>
		public static string FormattedPostDataForTrack(string playerName, string trackKey, long score, long bestCombo, long careerPoints, string characterKey)
		{
			return "action=post" + Field("board", trackKey) + Field("name", playerName) + Field("device", DeviceHash())
				+ Field("score", score) + Field("combo", bestCombo) + Field("career", careerPoints)
				+ Field("char_name", characterKey) + Field("date", DateTime.Now.ToShortDateString());
		}

		static string FormattedGetData(string playerName, string board)
		{
			return "action=get" + Field("board", board) + Field("name", playerName) + Field("device", DeviceHash());
		}

		static string Field(string key, object value)
		{
			return "&" + key + "=" + Uri.EscapeDataString(value == null ? string.Empty : value.ToString());
		}

		static string DeviceHash()
		{
			return Encription.Md5Sum(GameUtil.GetUUID() + KEYS.SERVER_HASH_KEY).ToLower();
		}
	}
}
