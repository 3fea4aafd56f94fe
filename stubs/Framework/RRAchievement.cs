// Stand-in for the maker's gameplay framework: base of an achievement (a component; its id is its GameObject's name).
using UnityEngine;
using EldaDor;

namespace RR_GameplayFramework
{
	public class RRAchievement : MonoBehaviour
	{
		public bool UnlockableInLite;
		/// <summary>Language key of the achievement's title.</summary>
		public string TitleKey;
		/// <summary>Language key of what the achievement asks.</summary>
		public string DescriptionKey;
		public int EXPReward;

		/// <summary>
		/// True when the profile has it. When it hasn't yet and IsConditionMet says it's earned,
		/// the unlock is recorded in the profile and queued for SnowboardAchievementController.
		/// </summary>
		public bool IsUnlocked(RRPlayerProfile profile)
		{
			if (profile.UnlockedAchievements.Contains(gameObject.name))
				return true;
			if (!IsConditionMet(profile))
				return false;

			profile.UnlockedAchievements.Add(gameObject.name);
			SnowboardAchievementController.QueueAchievement(this);
			return true;
		}

		/// <summary>The game's achievements override this with their condition.</summary>
		protected virtual bool IsConditionMet(RRPlayerProfile profile)
		{
			return false;
		}
	}
}
