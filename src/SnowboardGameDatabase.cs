using System;
using System.Collections.Generic;
using UnityEngine;
using RR_GameplayFramework;

namespace EldaDor
{
	/// <summary>
	/// The game's content, loaded on first use from the tab-separated text files Resources/Data/LEVELS, OBJECTIVES,
	/// RIDERS, BOARDS and ACHIEVEMENTS (lines starting with # are comments). Objectives and achievements are
	/// components on GameObjects kept under one root that survives scene loads.
	/// In the Lite build the counts "for progress" and the ordered course lists cover the Lite courses only.
	/// </summary>
	public class SnowboardGameDatabase
	{
		static SnowboardGameDatabase instance;

		/// <summary>
		/// The database, loaded on first use (and again when its objects were destroyed, or after setting it to null).
		/// </summary>
		public static SnowboardGameDatabase Instance
		{
			get
			{
				if (instance == null || !instance.root)
				{
					instance = new SnowboardGameDatabase();
					instance.Load();
				}
				return instance;
			}
			set { instance = value; }
		}

		public List<SnowboardLevelDefinition> LevelDefinitions = new List<SnowboardLevelDefinition>();
		public List<SnowboardCharacterDefinition> CharacterDefinitions = new List<SnowboardCharacterDefinition>();
		public List<SnowboardBoardDefinition> BoardDefinitions = new List<SnowboardBoardDefinition>();
		public List<GameObject> AchievementDefinitions = new List<GameObject>();

		GameObject root;

		#region Loading
		void Load()
		{
			root = new GameObject("GameDatabase");
			UnityEngine.Object.DontDestroyOnLoad(root);

			foreach (string[] row in Read("LEVELS"))
			{
				SnowboardLevelDefinition level = new SnowboardLevelDefinition();
				level.ID = row[0];
				level.Type = Parse<eSnowboardGameMode>(row[1]);
				level.SceneName = row[2];
				level.Order = int.Parse(row[3]);
				level.LiteOrder = int.Parse(row[4]);
				level.UnlockType = Parse<SnowboardLevelDefinition.eUnlockType>(row[5]);
				level.Price = int.Parse(row[6]);
				level.LocalizationKey = row[7];
				level.LocalyticName = row[8];
				level.LeaderboardGCId = row[9];
				LevelDefinitions.Add(level);
			}

			// Objectives are named after their course and number: Level1_1 ... Level1_5.
			foreach (string[] row in Read("OBJECTIVES"))
			{
				SnowboardLevelDefinition level = GetLevelDefinition(row[0]);
				SnowboardObjective objective = Create<SnowboardObjective>(level.ID + "_" + (level.LevelAchievements.Count + 1));
				objective.DescriptionKey = "objective_" + row[1];
				objective.Value = long.Parse(row[2]);
				level.LevelAchievements.Add(objective.gameObject);
			}

			foreach (string[] row in Read("RIDERS"))
			{
				SnowboardCharacterDefinition character = new SnowboardCharacterDefinition();
				character.ID = row[0];
				character.LocalyticName = row[1];
				character.LeaderboardLocalizationKey = row[2];
				character.UnlockedAtStart = bool.Parse(row[3]);
				foreach (string outfitName in row[4].Split(','))
				{
					SnowboardOutfitDefinition outfit = new SnowboardOutfitDefinition();
					outfit.LocalyticName = outfitName;
					character.Outfits.Add(outfit);
				}
				CharacterDefinitions.Add(character);
			}

			foreach (string[] row in Read("BOARDS"))
			{
				SnowboardBoardDefinition board = new SnowboardBoardDefinition();
				board.ID = row[0];
				board.LocalyticName = row[1];
				board.UnlockedAtStart = bool.Parse(row[2]);
				BoardDefinitions.Add(board);
			}

			// Each achievement's texts are under achievement_<id>_title and achievement_<id>_desc.
			foreach (string[] row in Read("ACHIEVEMENTS"))
			{
				SnowboardAchievement achievement = Create<SnowboardAchievement>(row[0]);
				achievement.Kind = Parse<SnowboardAchievement.eKind>(row[1]);
				achievement.Mode = Parse<eSnowboardGameMode>(row[2]);
				achievement.Count = long.Parse(row[3]);
				achievement.EXPReward = int.Parse(row[4]);
				achievement.UnlockableInLite = bool.Parse(row[5]);
				achievement.TitleKey = "achievement_" + row[0].ToLower() + "_title";
				achievement.DescriptionKey = "achievement_" + row[0].ToLower() + "_desc";
				AchievementDefinitions.Add(achievement.gameObject);
			}
		}

		static IEnumerable<string[]> Read(string file)
		{
			foreach (string line in Resources.Load<TextAsset>("Data/" + file).text.Split('\n'))
			{
				string row = line.TrimEnd('\r');
				if (row.Trim().Length > 0 && !row.StartsWith("#"))
					yield return row.Split('\t');
			}
		}

		static T Parse<T>(string text) where T : struct
		{
			return (T)Enum.Parse(typeof(T), text);
		}

		T Create<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.parent = root.transform;
			return go.AddComponent<T>();
		}
		#endregion

		#region Courses
		public SnowboardLevelDefinition GetLevelDefinition(string id)
		{
			return LevelDefinitions.Find(level => level.ID == id);
		}

		public SnowboardLevelDefinition GetLevelDefinationBySceneName(string sceneName)
		{
			return LevelDefinitions.Find(level => level.SceneName == sceneName);
		}

		/// <summary>Number of courses of the type in this build.</summary>
		public int GetModeLevelCount(eSnowboardGameMode mode)
		{
			return ProgressLevels().FindAll(level => level.Type == mode).Count;
		}

		/// <summary>
		/// The course of the type at this place, or null. In the Lite build the place is among the Lite courses
		/// unless ignoreLiteOrder asks for the place among all courses.
		/// </summary>
		public SnowboardLevelDefinition GetOrderedLevelDefinition(int index, eSnowboardGameMode mode, bool ignoreLiteOrder)
		{
			bool lite = SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite && !ignoreLiteOrder;
			return LevelDefinitions.Find(level => level.Type == mode && (lite ? level.LiteOrder : level.Order) == index);
		}

		/// <summary>The courses of this build.</summary>
		List<SnowboardLevelDefinition> ProgressLevels()
		{
			if (SnowboardConst.APP_TYPE == eSnowboardAppBuildType.Lite)
				return LevelDefinitions.FindAll(level => level.IsAvailableInLiteVersion);
			return LevelDefinitions;
		}

		public int GetLevelCountForProgress()
		{
			return ProgressLevels().Count;
		}

		public int GetUnlockedLevelCountForProgress(SnowboardPlayerProfile profile)
		{
			return ProgressLevels().FindAll(level => level.IsUnlocked(profile)).Count;
		}

		public int GetTotalObjectiveCount()
		{
			int count = 0;
			foreach (SnowboardLevelDefinition level in ProgressLevels())
				count += level.GetAchievementCount();
			return count;
		}

		public int GetTotalUnlockedObjectiveCount(SnowboardPlayerProfile profile)
		{
			int count = 0;
			foreach (SnowboardLevelDefinition level in ProgressLevels())
				count += level.GetAchievementUnlockedCount(profile);
			return count;
		}
		#endregion

		#region Riders and boards (the unlocked counts are the main player's)
		public SnowboardCharacterDefinition GetCharacterDefinition(string id)
		{
			return CharacterDefinitions.Find(character => character.ID == id);
		}

		public SnowboardBoardDefinition GetBoardDefinition(string id)
		{
			return BoardDefinitions.Find(board => board.ID == id);
		}

		public int GetCharacterCountForProgress()
		{
			return CharacterDefinitions.Count;
		}

		public int GetUnlockedCharacterCountForProgress()
		{
			return CharacterDefinitions.FindAll(character => MainProfile().GetCharacterProgress(character.ID).isPurchased).Count;
		}

		/// <summary>The outfits to unlock: every outfit but each rider's first.</summary>
		public int GetOutfitCountForProgress()
		{
			int count = 0;
			foreach (SnowboardCharacterDefinition character in CharacterDefinitions)
				count += character.Outfits.Count - 1;
			return count;
		}

		public int GetUnlockedOutfitCountForProgress()
		{
			int count = 0;
			foreach (SnowboardCharacterDefinition character in CharacterDefinitions)
				count += MainProfile().GetCharacterProgress(character.ID).GetPurchasedOutfitCount();
			return count;
		}

		public int GetBoardCountForProgress()
		{
			return BoardDefinitions.Count;
		}

		public int GetUnlockedBoardCountForProgress()
		{
			return BoardDefinitions.FindAll(board => MainProfile().BoardIsOwned(board.ID)).Count;
		}

		static SnowboardPlayerProfile MainProfile()
		{
			return (SnowboardPlayerProfile)RRWorldInfo.Instance.GetMainPlayer().SavedProfile;
		}
		#endregion

		#region Achievements
		/// <summary>Achievements the profile has (checking them records the newly earned ones).</summary>
		public int GetUnlockedAchievementCount(SnowboardPlayerProfile profile)
		{
			return AchievementDefinitions.FindAll(go => go.GetComponent<RRAchievement>().IsUnlocked(profile)).Count;
		}
		#endregion
	}
}
