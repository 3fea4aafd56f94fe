using System.Collections.Generic;

namespace EldaDor
{
	/// <summary>A rider (a row of Data/RIDERS.txt) and the rider's outfits, the first one worn from the start.</summary>
	public class SnowboardCharacterDefinition
	{
		public string ID;
		public string LocalyticName;
		/// <summary>Language key of the rider's name (leaderboard rows show it).</summary>
		public string LeaderboardLocalizationKey;
		/// <summary>Owned from the start.</summary>
		public bool UnlockedAtStart;
		public List<SnowboardOutfitDefinition> Outfits = new List<SnowboardOutfitDefinition>();
	}
}
