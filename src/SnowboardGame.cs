using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>The game mode a course runs on; after the game it tells the results screen the EXP a score earns.</summary>
	public class SnowboardGame : RRGame
	{
		/// <summary>EXP for finishing a course.</summary>
		public const long BASE_LEVEL_GAIN = 100;
		/// <summary>Score points per EXP.</summary>
		public const long SCORE_PER_EXP = 10;

		/// <summary>EXP of a finished session: the base plus the score's share.</summary>
		public long GetLevelGain(long score)
		{
			return BASE_LEVEL_GAIN + GetLevelGainWithoutBase(score);
		}

		/// <summary>EXP of the score alone (a multiplayer session the opponent left).</summary>
		public long GetLevelGainWithoutBase(long score)
		{
			return score > 0 ? score / SCORE_PER_EXP : 0;
		}
	}
}
