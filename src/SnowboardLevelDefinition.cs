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
	public class SnowboardLevelDefinition
	{
		public string Description;
		public string GameModePrefab;
		public string HowToUnlock;
		public string ID;
		public bool IsAvailableInLiteVersion;
		public string LeaderboardGCId;
		public string LeaderboardName;
		public List<GameObject> LevelAchievements;
		public int LiteOrder;
		public string LocalizationKey;
		public string LocalyticName;
		public string MultiplayerName;
		public string Name;
		public int Order;
		public int Price;
		public string SceneName;
		public eSnowboardGameMode Type;
		public SnowboardLevelDefinition.eUnlockType UnlockType;
		public int GetAchievementCount() { throw new System.NotImplementedException(); }
		public string GetAchievementDescription(int index) { throw new System.NotImplementedException(); }
		public int GetAchievementUnlockedCount(SnowboardPlayerProfile profile) { throw new System.NotImplementedException(); }
		public bool IsAchievementUnlocked(int index, SnowboardPlayerProfile profile) { throw new System.NotImplementedException(); }
		public bool IsUnlocked(SnowboardPlayerProfile profile) { throw new System.NotImplementedException(); }
		public enum eUnlockType { progress_or_purchased, purchased }
	}
}
