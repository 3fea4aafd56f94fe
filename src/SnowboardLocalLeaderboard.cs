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
	public static class SnowboardLocalLeaderboard
	{
		public static ArrayList GetFakeScore(string levelId) { throw new System.NotImplementedException(); }
		public static ArrayList GetLocalCareer() { throw new System.NotImplementedException(); }
		public static ArrayList GetLocalCombo() { throw new System.NotImplementedException(); }
		public static ArrayList GetLocalScore(string levelId) { throw new System.NotImplementedException(); }
		public static void SaveLocalCareerScore(string playerName, long careerPoints) { }
		public static void SaveLocalCombo(string playerName, long combo, string characterKey) { }
		public static void SaveLocalScore(string playerName, string levelId, long score, string characterKey) { }
	}
}
