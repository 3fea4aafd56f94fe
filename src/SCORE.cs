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
	public static class SCORE
	{
		public static string FormattedGetDataForCareer(string playerName) { throw new System.NotImplementedException(); }
		public static string FormattedGetDataForCombo(string playerName) { throw new System.NotImplementedException(); }
		public static string FormattedGetDataForTrack(string playerName, string trackKey) { throw new System.NotImplementedException(); }
		public static string FormattedPostDataForTrack(string playerName, string trackKey, long score, long bestCombo, long careerPoints, string characterKey) { throw new System.NotImplementedException(); }
	}
}
