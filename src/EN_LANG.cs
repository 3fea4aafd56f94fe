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

namespace EldaDor.UI
{
	public static class EN_LANG
	{
		public const string ARE_YOU_SURE = "";
		public const string AUTO_SUBMIT = "";
		public const string BEST_COMBO_TEXT = "";
		public const string EMAIL_SENT = "";
		public const string EMAIL_WARNING = "";
		public const string FAILED_TEXT = "";
		public const string LB_TITLE = "";
		public const string LOCKED_INFO = "";
		public const string LOCK_TEXT = "";
		public const string OPEN_URL = "";
		public const string PROFILE_DETAIL_TEXT = "";
		public const string PROFILE_TITLE_TEXT = "";
		public const string QUIT_APP = "";
		public const string RESET_TITLE = "";
		public const string SUCCESSFUL_TEXT = "";
		public static string[] TIPS_STRING;
		public const string TIPS_TITLE = "";
		public const string TOTAL_CAREER_TEXT = "";
		public const string TW_POST_DONE = "";
		public const string TW_POST_FAILED = "";
		public const string WARNING_TEXT = "";
	}
}
