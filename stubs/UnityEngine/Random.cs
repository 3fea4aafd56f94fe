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

namespace UnityEngine
{
	public static class Random
	{
		public static int seed { get; set; }
		public static int Range(int min, int max) { throw new System.NotImplementedException(); }
	}
}
