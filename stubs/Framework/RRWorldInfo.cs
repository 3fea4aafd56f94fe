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
	public class RRWorldInfo
	{
		public static bool ApplicationQuitting { get; set; }
		public static RRWorldInfo Instance { get; set; }
		public RRGame ActiveGamePrefab { get; set; }
		public bool HasNetworkConnected { get; set; }
		public bool HasNetworkInterface { get; set; }
		public RRMultiplayerInterface MultiplayerInterface { get; set; }
		public eNetworkMode NetMode { get; set; }
		public RRGameResults previousGameResults;
		public void ClearNetworkInterface() { }
		public RRPlayer GetMainPlayer() { throw new System.NotImplementedException(); }
		public RRGameStartInfo GetPendingGame() { throw new System.NotImplementedException(); }
		public void RemoveRemotePlayers() { }
		public void SetNetworkInterface(RRMultiplayerInterface networkInterface) { }
		public void SetPendingGame(RRGameStartInfo info) { }
	}
}
