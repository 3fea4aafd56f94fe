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
	public static class Application
	{
		public static NetworkReachability internetReachability { get; set; }
		public static string loadedLevelName { get; set; }
		public static RuntimePlatform platform { get; set; }
		public static void OpenURL(string url) { }
	}
}
