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
	public static class Mathf
	{
		public static float Abs(float f) { throw new System.NotImplementedException(); }
		public static int Clamp(int value, int min, int max) { throw new System.NotImplementedException(); }
		public static float Round(float f) { throw new System.NotImplementedException(); }
		public static int RoundToInt(float f) { throw new System.NotImplementedException(); }
	}
}
