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
	public class ServerManager
	{
		public static ServerManager INSTANCE { get; set; }
		public ServerJob UpdateEmail(string data, ServerResponseCallback callback) { throw new System.NotImplementedException(); }
		public ServerJob UpdateLeaderBoard(string data, ServerResponseCallback callback) { throw new System.NotImplementedException(); }
	}
}
