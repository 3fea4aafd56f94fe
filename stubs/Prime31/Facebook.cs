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

namespace Prime31
{
	public class Facebook
	{
		public static Facebook instance { get; set; }
		public void graphRequest(string graphPath, HTTPVerb httpMethod, System.Action<string, object> completionHandler) { }
	}
}
