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
	public static class Utils
	{
		public static bool ContainsOnlyASCIICharacter(string text) { throw new System.NotImplementedException(); }
		public static GameObject FindChildByName(GameObject root, string name) { throw new System.NotImplementedException(); }
		public static bool IsValidPlayerName(string name) { throw new System.NotImplementedException(); }
		public static string ValidateName(string name) { throw new System.NotImplementedException(); }
	}
}
