using UnityEngine;

namespace EldaDor
{
	/// <summary>The game's scene names, build and state globals, and the settings a player never sees.</summary>
	public static class SnowboardConst
	{
		// Scenes.
		public const string MAIN_MENU = "main_menu";
		public const string OPTION_MENU = "option_menu";
		public const string LEADER_BOARD = "leaderboard";
		public const string SKATE_SHOP = "skate_shop";
		public const string LEVEL_SELECTION = "level_selection";
		public const string MULTI_PLAYER = "multiplayer";
		public const string SESSION_RESULT = "session_results";
		public const string CHARA_MOD = "character_room";
		public const string EXTRAS_MENU = "extras";
		public const string ACHIEVEMENT = "achievements";
		public const string CONGRATS = "congrats";
		public const string UPGRADE_LITE = "upgrade";
		/// <summary>The scene the upgrade screen goes on to.</summary>
		public static string NEXT_LEVEL = MAIN_MENU;

		// Build and state.
		/// <summary>Full unless the host starts the Lite build.</summary>
		public static eSnowboardAppBuildType APP_TYPE = eSnowboardAppBuildType.Full;
		public static GameState GAME_STATE = GameState.UI;
		public static eSnowboardGameMode GAME_MODE = eSnowboardGameMode.Freestyle;
		/// <summary>The mode to return to after the tutorial.</summary>
		public static eSnowboardGameMode PRE_TUTORIAL_GAME_MODE = eSnowboardGameMode.Freestyle;
		public static eMMType MM_MODE = eMMType.Online;
		/// <summary>The layout family of this device: HD layouts on Android.</summary>
		public static UIType GAME_UI = UIType.UIStandard;
		/// <summary>The main menu signs in to the game network once per run.</summary>
		public static bool ASK_GC_AUTHENTICATION = true;

		// Layouts.
		public const string UI_PREFAB_BASE_PATH = "UI/";
		/// <summary>Texts come from the language tables, so one layout serves every language.</summary>
		public const string PrefabLanguageSuffix = "";

		public static string GetResolutionText()
		{
			return "HD";
		}

		/// <summary>The touch areas are laid out for a 480x320 screen and scaled to the real one.</summary>
		public static float WIDTH_RATIO { get { return Screen.width / 480f; } }
		public static float HEIGHT_RATIO { get { return Screen.height / 320f; } }
		/// <summary>Pixels a finger has to move for a swipe.</summary>
		public const float LONG_SWIPE_DX = 20f;
		public static readonly Vector3 BACK_CONTINUE_BUTTON_SCALE = new Vector3(2f, 2f, 1f);
		public static readonly Vector3 PURCHASE_BUTTON_SCALE = new Vector3(1.5f, 1.5f, 1f);

		// Timing.
		public const float MAIN_MENU_MUSIC_DELAY = 1f;
		public const float MAIN_MENU_MUSIC_SHOW_TIME = 5f;
		/// <summary>Seconds an EXP or career total takes to roll (at 60 frames a second).</summary>
		public const float SESSION_TIME_ROLLING_TIME = 2f;
		/// <summary>Seconds of recorded play before the results screen offers the recording.</summary>
		public const float MinimumKamcordInGameRecordingTimeForButtonToAppearInSessionResult = 5f;

		// Sound: one volume factor per AudioLevel (OFF, LOW, MEDIUM, HIGH, MAX).
		public static readonly float[] SOUNDFX_FACTOR = { 0f, 0.25f, 0.5f, 0.75f, 1f };
		public static float GLOBAL_SFX_VOLUME = 1f;

		// EXP for the objectives a session unlocks: the first objective of a course pays tier 1, the second tier 2...
		public const long FREESTYLE_OBJECTIVE_EXP_1 = 250;
		public const long FREESTYLE_OBJECTIVE_EXP_2 = 500;
		public const long FREESTYLE_OBJECTIVE_EXP_3 = 750;
		public const long FREESTYLE_OBJECTIVE_EXP_4 = 1000;
		public const long FREESTYLE_OBJECTIVE_EXP_5 = 1500;
		public const long HALFPIPE_OBJECTIVE_EXP_1 = 200;
		public const long HALFPIPE_OBJECTIVE_EXP_2 = 400;
		public const long HALFPIPE_OBJECTIVE_EXP_3 = 600;
		public const long HALFPIPE_OBJECTIVE_EXP_4 = 800;
		public const long HALFPIPE_OBJECTIVE_EXP_5 = 1200;
		public const long BIGAIR_OBJECTIVE_EXP_1 = 200;
		public const long BIGAIR_OBJECTIVE_EXP_2 = 400;
		public const long BIGAIR_OBJECTIVE_EXP_3 = 600;
		public const long BIGAIR_OBJECTIVE_EXP_4 = 800;
		public const long BIGAIR_OBJECTIVE_EXP_5 = 1200;

		// Saved data and links.
		/// <summary>The PlayerPrefs entry holding the key the profile is saved under.</summary>
		public const string encryptKey = "PROFILE_KEY";
		public const string APP_NAME = "Snowboarding";
		public const string AppStoreURL = "https://example.com/snowboarding";
		public const string RRPanelURL = "https://example.com/more-games";

		/// <summary>The analytics name of the course played in a scene (the scene name when it is no course).</summary>
		public static string GetLocalyticNameForScene(string sceneName)
		{
			SnowboardLevelDefinition level = SnowboardGameDatabase.Instance.GetLevelDefinationBySceneName(sceneName);
			return level != null ? level.LocalyticName : sceneName;
		}

		/// <summary>Opens the trick list over the current screen.</summary>
		public static void ShowTrickList()
		{
			GameObject prefab = Resources.Load<GameObject>(UI_PREFAB_BASE_PATH + "TRICK_LIST_" + GetResolutionText() + PrefabLanguageSuffix);
			Object.Instantiate(prefab);
		}
	}
}
