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

namespace EldaDor.UI
{
	public class LeaderBoardHandlerHelper
	{
		public string KEY_LEADERBOARD_LOADER;
		public int LastIndex;
		public bool LeaderboardHasContinueBtn;
	}
}
