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
	public class SnowboardAchievementController
	{
		public static SnowboardAchievementController instance { get; set; }
		public static event System.Action<int> OnAchievementQueueComplete;
		public bool wasAchievementAdded;
		public void ClearAchievementQueue() { }
		public void GetAchievement() { }
	}
}
