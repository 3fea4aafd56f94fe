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
	public static class KEYS
	{
		public const string SERVER_HASH_KEY = "";
		public enum LocalyticsEventTags { Game_TimeRunOut, GetExpClicked, MainMenu_ButtonClicked, Multiplayer_ConnectionSuccessful, Multiplayer_WaitTimeout, Options_AllData, Options_MiscFeaturesClicked, Options_ProfileReset, Options_RestorePurchases, RewardVideo, SessionResult_ShareScore, Shop_EXPPurchased_NEW, Shop_FirstTimeEXPBundlePurchased, Shop_ItemPurchased_NEW, Shop_SessionsBeforeFirstPurchase, TrackSelection_ButtonClicked, TrackSelection_GoToTutorial, TrackSelection_GotToShopWhenOutOfMoney, TrackSelection_TrackPurchased, Tracks_FavouriteTrack, Tracks_UserSelections }
	}
}
