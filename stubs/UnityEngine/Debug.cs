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
	public static class Debug
	{
		public static void Log(object message) { }
		public static void LogError(object message) { }
		public static void LogWarning(object message) { }
	}
}
