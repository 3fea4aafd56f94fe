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
	public class RRFacebook
	{
		public static event System.Action OnFacebookLoginSuccessfulEvent;
		public bool IsSessionValid() { throw new System.NotImplementedException(); }
		public void LoginWithReadPermissions(string[] permissions) { }
		public void Logout() { }
	}
}
