// Stand-in for the maker's gameplay framework: a player of the game, with the profile saved for them.
using EldaDor;

namespace RR_GameplayFramework
{
	public class RRPlayer
	{
		string name;

		public RRPlayerProfile SavedProfile { get; set; }

		/// <summary>The player's name: the saved profile's, when there is one.</summary>
		public string Name
		{
			get
			{
				SnowboardPlayerProfile profile = SavedProfile as SnowboardPlayerProfile;
				return profile != null ? profile.GetPlayerName() : name;
			}
		}

		/// <summary>Renames the player, in the saved profile too.</summary>
		public void SetName(string newName)
		{
			name = newName;
			SnowboardPlayerProfile profile = SavedProfile as SnowboardPlayerProfile;
			if (profile != null)
				profile.SetPlayerName(newName);
		}
	}
}
