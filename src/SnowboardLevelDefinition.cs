using System.Collections.Generic;
using UnityEngine;
using EldaDor.UI;
using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>A course (a row of Data/LEVELS.txt) with its five objectives (Data/OBJECTIVES.txt).</summary>
	public class SnowboardLevelDefinition
	{
		/// <summary>How a locked course opens: free from the start, by progress or EXP, or by EXP only.</summary>
		public enum eUnlockType { free, progress_or_purchased, purchased }

		public string ID;
		public eSnowboardGameMode Type;
		public string SceneName;
		/// <summary>Place among the courses of its type (0 first).</summary>
		public int Order;
		/// <summary>Place among the courses of its type in the Lite build (-1: not in Lite).</summary>
		public int LiteOrder;
		public eUnlockType UnlockType;
		/// <summary>EXP that buys the course.</summary>
		public int Price;
		/// <summary>The course's key on the leaderboards (and in its language keys).</summary>
		public string LocalizationKey;
		public string LocalyticName;
		public string LeaderboardGCId;
		/// <summary>The objective GameObjects (each with a SnowboardObjective).</summary>
		public List<GameObject> LevelAchievements = new List<GameObject>();

		public bool IsAvailableInLiteVersion { get { return LiteOrder >= 0; } }
		/// <summary>The game-mode object the course's game runs on.</summary>
		public string GameModePrefab { get { return "Snowboard" + Type + "Game"; } }
		public string Name { get { return Language.Get("loading_title_" + LocalizationKey); } }
		public string Description { get { return Language.Get("track_desc_" + Type.ToString().ToLower()); } }
		public string LeaderboardName { get { return Language.Get("loading_gamemode_" + Type.ToString().ToLower()) + " - " + Name; } }
		public string MultiplayerName { get { return LeaderboardName; } }

		public string HowToUnlock
		{
			get
			{
				string price = Price.ToString("N0", Language.GetCultureForCurrentLanguage());
				SnowboardLevelDefinition previous = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(Order - 1, Type, true);
				if (UnlockType == eUnlockType.progress_or_purchased && previous != null)
					return string.Format(Language.Get("track_unlock_progress"), previous.Name, price);
				return string.Format(Language.Get("track_unlock_purchase"), price);
			}
		}

		/// <summary>
		/// Free courses are open; the others once bought, and a progress course also once the course before it has
		/// met its conditions (four objectives).
		/// </summary>
		public bool IsUnlocked(SnowboardPlayerProfile profile)
		{
			switch (UnlockType)
			{
			case eUnlockType.free:
				return true;
			case eUnlockType.progress_or_purchased:
				SnowboardLevelDefinition previous = SnowboardGameDatabase.Instance.GetOrderedLevelDefinition(Order - 1, Type, true);
				return profile.LevelIsPurchased(ID) || (previous != null && profile.GetLevelProgress(previous.ID).hasCheckedNextLevelConditions);
			default:
				return profile.LevelIsPurchased(ID);
			}
		}

		public int GetAchievementCount()
		{
			return LevelAchievements.Count;
		}

		public string GetAchievementDescription(int index)
		{
			return LevelAchievements[index].GetComponent<SnowboardObjective>().GetDescription();
		}

		public bool IsAchievementUnlocked(int index, SnowboardPlayerProfile profile)
		{
			return LevelAchievements[index].GetComponent<RRAchievement>().IsUnlocked(profile);
		}

		public int GetAchievementUnlockedCount(SnowboardPlayerProfile profile)
		{
			int count = 0;
			for (int i = 0; i < LevelAchievements.Count; i++)
			{
				if (IsAchievementUnlocked(i, profile))
					count++;
			}
			return count;
		}
	}
}
