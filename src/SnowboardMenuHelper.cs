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
	public class SnowboardMenuHelper
	{
		public static SnowboardMenuHelper Instance { get; set; }
		public CongratsHandlerHelper CongratsHandlerHelper;
		public string KEY_PREV_SCENE;
		public LeaderBoardHandlerHelper LeaderBoardHandlerHelper;
		public MultiplayerUIHandlerHelper MultiplayerUIHandlerHelper;
		public float TotalKamcordRecordingTime;
		public TrackSelectionHandlerHelper TrackSelectionHandlerHelper;
	}
}
