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

namespace RR_GameplayFramework
{
	public class RRMultiplayerInterface
	{
		public static event System.Action EventLoadingMultiplayerLevel;
		public static event System.Action EventNetworkConnected;
		public static event System.Action EventNetworkDisconnected;
		public static event MMReadyToLoadHandler mmReadyToLoadEvent;
		public bool isWaitingMode;
		public void Disconnect() { }
		public void HostGame(string roomName, int gameMode, bool isPrivate) { }
		public void MatchmakeJoinGame(string roomName, int gameMode, bool isPrivate, string hostName) { }
		public int UserCount() { throw new System.NotImplementedException(); }
	}
}
