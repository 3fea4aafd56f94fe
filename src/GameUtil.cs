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
	public static class GameUtil
	{
		public static Rect CreateRectAroundUIShape(Vector3 center, float width, float height, float scaleX, float scaleY, Camera camera) { throw new System.NotImplementedException(); }
		public static string GetUUID() { throw new System.NotImplementedException(); }
		public static bool IsValidEmail(string email) { throw new System.NotImplementedException(); }
	}
}
