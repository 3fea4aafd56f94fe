using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using EldaDor;
using EldaDor.UI;
using EldaDor.LegacyInput;
using EldaDor.UI.Localization;
using RR_GameplayFramework;
using RRPlugin;

namespace EldaDor
{
	public class SnowboardGameDatabase
	{
		public static SnowboardGameDatabase Instance { get; set; }
		public List<GameObject> AchievementDefinitions;
		public List<SnowboardBoardDefinition> BoardDefinitions;
		public List<SnowboardCharacterDefinition> CharacterDefinitions;
		public List<SnowboardLevelDefinition> LevelDefinitions;
		public int GetBoardCountForProgress() { throw new System.NotImplementedException(); }
		public SnowboardBoardDefinition GetBoardDefinition(string id) { throw new System.NotImplementedException(); }
		public int GetCharacterCountForProgress() { throw new System.NotImplementedException(); }
		public SnowboardCharacterDefinition GetCharacterDefinition(string id) { throw new System.NotImplementedException(); }
		public int GetLevelCountForProgress() { throw new System.NotImplementedException(); }
		public SnowboardLevelDefinition GetLevelDefinationBySceneName(string sceneName) { throw new System.NotImplementedException(); }
		public SnowboardLevelDefinition GetLevelDefinition(string id) { throw new System.NotImplementedException(); }
		public int GetModeLevelCount(eSnowboardGameMode mode) { throw new System.NotImplementedException(); }
		public SnowboardLevelDefinition GetOrderedLevelDefinition(int index, eSnowboardGameMode mode, bool flag) { throw new System.NotImplementedException(); }
		public int GetOutfitCountForProgress() { throw new System.NotImplementedException(); }
		public int GetTotalObjectiveCount() { throw new System.NotImplementedException(); }
		public int GetTotalUnlockedObjectiveCount(SnowboardPlayerProfile profile) { throw new System.NotImplementedException(); }
		public int GetUnlockedAchievementCount(SnowboardPlayerProfile profile) { throw new System.NotImplementedException(); }
		public int GetUnlockedBoardCountForProgress() { throw new System.NotImplementedException(); }
		public int GetUnlockedCharacterCountForProgress() { throw new System.NotImplementedException(); }
		public int GetUnlockedLevelCountForProgress(SnowboardPlayerProfile profile) { throw new System.NotImplementedException(); }
		public int GetUnlockedOutfitCountForProgress() { throw new System.NotImplementedException(); }
	}
}
