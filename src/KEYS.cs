namespace EldaDor
{
	public static class KEYS
	{
		/// <summary>Salt of the hash that signs the requests sent to the score server.</summary>
		public const string SERVER_HASH_KEY = "snowboard-local-server";

		/// <summary>Analytics event names (sent with ToString()).</summary>
		public enum LocalyticsEventTags
		{
			Game_TimeRunOut,
			GetExpClicked,
			MainMenu_ButtonClicked,
			Multiplayer_ConnectionSuccessful,
			Multiplayer_WaitTimeout,
			Options_AllData,
			Options_MiscFeaturesClicked,
			Options_ProfileReset,
			Options_RestorePurchases,
			RewardVideo,
			SessionResult_ShareScore,
			Shop_EXPPurchased_NEW,
			Shop_FirstTimeEXPBundlePurchased,
			Shop_ItemPurchased_NEW,
			Shop_SessionsBeforeFirstPurchase,
			TrackSelection_ButtonClicked,
			TrackSelection_GoToTutorial,
			TrackSelection_GotToShopWhenOutOfMoney,
			TrackSelection_TrackPurchased,
			Tracks_FavouriteTrack,
			Tracks_UserSelections
		}
	}
}
