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
	public static class Input
	{
		public static int touchCount { get; set; }
		public static Touch[] touches { get; set; }
		public static Touch GetTouch(int index) { throw new System.NotImplementedException(); }
	}
}
