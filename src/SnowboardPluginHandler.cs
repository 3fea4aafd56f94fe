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
	public class SnowboardPluginHandler
	{
		public static SnowboardPluginHandler GetInstance { get; set; }
		public static event System.Action productPurchaseCanceled;
		public static event System.Action<string, int> productPurchasedDone;
		public static event System.Action productPurchasedFailed;
		public bool IAPPopupEnabled { get; set; }
		public void Initialize() { }
	}
}
