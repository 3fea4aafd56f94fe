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
	public class SnowboardGame : RR_GameplayFramework.RRGame
	{
		public long GetLevelGain(long score) { throw new System.NotImplementedException(); }
		public long GetLevelGainWithoutBase(long score) { throw new System.NotImplementedException(); }
	}
}
