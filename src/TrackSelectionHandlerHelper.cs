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
	public class TrackSelectionHandlerHelper
	{
		public bool HasSelection;
		public string NEW_UNLOCKED_TRACK;
		public bool SESSION_HAS_NEW_TRACK;
		public string lastTrackID;
	}
}
