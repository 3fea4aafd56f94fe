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
	public static class SnowboardCheat
	{
		public static void AddCheat(string name, System.Action cheat) { }
		public static void RemoveCheat(string name) { }
	}
}
