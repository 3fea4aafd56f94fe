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
	public static class Language
	{
		public static LanguageCode CurrentLanguage() { throw new System.NotImplementedException(); }
		public static string Get(string key) { throw new System.NotImplementedException(); }
		public static CultureInfo GetCultureForCurrentLanguage() { throw new System.NotImplementedException(); }
		public static void SwitchLanguage(LanguageCode code) { }
	}
}
