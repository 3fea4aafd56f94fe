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
	public class RRTwitter
	{
		public static event System.Action<string> OnLoginSucceededEvent;
		public static event System.Action<string> OnRequestDidFailEvent;
		public static event System.Action<object> OnRequestDidFinishEvent;
		public bool IsLoggedIn() { throw new System.NotImplementedException(); }
		public void Login() { }
		public void Logout() { }
		public void PostStatusUpdate(string status) { }
	}
}
