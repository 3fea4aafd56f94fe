namespace EldaDor
{
	/// <summary>Applies the player's EXP generators (store items) to EXP earned in the game.</summary>
	public static class SnowboardEXPGenerator
	{
		/// <summary>The EXP earned: four times the base with the quad generator, twice with the double one.</summary>
		public static long GetEXPReward(SnowboardPlayerProfile profile, long baseExp)
		{
			if (profile.IsQuadEXP)
				return baseExp * 4;
			if (profile.IsDoubleEXP)
				return baseExp * 2;
			return baseExp;
		}
	}
}
