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

namespace RRPlugin
{
	public class RRIAP
	{
		public static event System.Action OnProductRestoreFailedEvent;
		public static event System.Action OnProductRestoredEvent;
		public string GetFormattedPrice(string productId) { throw new System.NotImplementedException(); }
		public void PurchaseProduct(string productId, int quantity) { }
		public void RestoreIAP() { }
	}
}
