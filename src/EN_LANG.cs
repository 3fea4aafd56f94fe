/*
 * Holds the keys that Language.Get looks up in the language tables. A key found in neither the
 * current table nor the English one comes back as "MISSING: " plus the key, so each value here
 * must match a key in the table files exactly.
 */
namespace EldaDor.UI
{
	/// <summary>Keys of the language tables for texts shared by several screens.</summary>
	public static class EN_LANG
	{
		/// <summary>
		/// The table loader trims spaces around each key it reads, so a value here with leading or
		/// trailing spaces could never be found.
		/// </summary>
		public const string ARE_YOU_SURE = "popup_are_you_sure_text";
		public const string AUTO_SUBMIT = "popup_auto_submit_text";
		/// <summary>
		/// Several constants named ..._TEXT, as here, hold keys ending in _title; go by the value,
		/// not the name, for which kind of text it is.
		/// </summary>
		public const string BEST_COMBO_TEXT = "leaderboards_best_combo_title";
		public const string EMAIL_SENT = "popup_email_sent_text";
		public const string EMAIL_WARNING = "popup_email_warning_text";
		public const string FAILED_TEXT = "popup_failed_title";
		public const string LB_TITLE = "leaderboards_title";
		public const string LOCKED_INFO = "popup_locked_info_text";
		public const string LOCK_TEXT = "popup_locked_title";
		public const string OPEN_URL = "popup_open_url_text";
		public const string PROFILE_DETAIL_TEXT = "profile_detail_title";
		public const string PROFILE_TITLE_TEXT = "profile_title";
		public const string QUIT_APP = "popup_quit_app_text";
		public const string RESET_TITLE = "popup_reset_title";
		public const string SUCCESSFUL_TEXT = "popup_sucessful_title";
		public const string TIPS_TITLE = "popup_tips_title";
		public const string TOTAL_CAREER_TEXT = "leaderboards_career_total_title";
		public const string TW_POST_DONE = "popup_twitter_post_done_text";
		public const string TW_POST_FAILED = "popup_twitter_post_failed_text";
		public const string WARNING_TEXT = "popup_warning_title";

		/// <summary>The loading screen tips. Tip 8 is about tilting the device; tip 22 is about the old video recorder.</summary>
		public static readonly string[] TIPS_STRING =
		{
			"loading_tip_01", "loading_tip_02", "loading_tip_03", "loading_tip_04", "loading_tip_05", "loading_tip_06",
			"loading_tip_07", "loading_tip_08", "loading_tip_09", "loading_tip_10", "loading_tip_11", "loading_tip_12",
			"loading_tip_13", "loading_tip_14", "loading_tip_15", "loading_tip_16", "loading_tip_17", "loading_tip_18",
			"loading_tip_19", "loading_tip_20", "loading_tip_21", "loading_tip_22",
		};
	}
}
