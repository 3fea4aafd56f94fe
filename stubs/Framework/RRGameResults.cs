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

namespace RR_GameplayFramework
{
	public class RRGameResults
	{
		public List<RRPlayerResults> PlayerStateList;
		public bool didTimeRunOut;
		public eSnowboardGameMode gameMode;
		public bool isMatchComplete;
		public bool isMultiplayerGame;
		public bool isPrivateMatch;
		public string levelID;
		public string levelName;
	}
}
