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
	public class PluginDatabase
	{
		public static PluginDatabase Instance { get; set; }
		public bool FacebookEnabled { get; set; }
		public bool MailEnabled { get; set; }
		public bool TwitterEnabled { get; set; }
		public ProductDefinition GetProductDefinition(IAPKeys.ProductKeys key) { throw new System.NotImplementedException(); }
	}
}
