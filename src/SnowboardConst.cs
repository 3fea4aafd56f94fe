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
	public static class SnowboardConst
	{
		public static string ACHIEVEMENT;
		public static string APP_NAME;
		public static eSnowboardAppBuildType APP_TYPE;
		public static bool ASK_GC_AUTHENTICATION;
		public static string AppStoreURL;
		public static Vector3 BACK_CONTINUE_BUTTON_SCALE;
		public static long BIGAIR_OBJECTIVE_EXP_1;
		public static long BIGAIR_OBJECTIVE_EXP_2;
		public static long BIGAIR_OBJECTIVE_EXP_3;
		public static long BIGAIR_OBJECTIVE_EXP_4;
		public static long BIGAIR_OBJECTIVE_EXP_5;
		public static string CHARA_MOD;
		public static string CONGRATS;
		public static string EXTRAS_MENU;
		public static long FREESTYLE_OBJECTIVE_EXP_1;
		public static long FREESTYLE_OBJECTIVE_EXP_2;
		public static long FREESTYLE_OBJECTIVE_EXP_3;
		public static long FREESTYLE_OBJECTIVE_EXP_4;
		public static long FREESTYLE_OBJECTIVE_EXP_5;
		public static eSnowboardGameMode GAME_MODE;
		public static GameState GAME_STATE;
		public static UIType GAME_UI;
		public static float GLOBAL_SFX_VOLUME;
		public static long HALFPIPE_OBJECTIVE_EXP_1;
		public static long HALFPIPE_OBJECTIVE_EXP_2;
		public static long HALFPIPE_OBJECTIVE_EXP_3;
		public static long HALFPIPE_OBJECTIVE_EXP_4;
		public static long HALFPIPE_OBJECTIVE_EXP_5;
		public static float HEIGHT_RATIO;
		public static string LEADER_BOARD;
		public static string LEVEL_SELECTION;
		public static float LONG_SWIPE_DX;
		public static string MAIN_MENU;
		public static float MAIN_MENU_MUSIC_DELAY;
		public static float MAIN_MENU_MUSIC_SHOW_TIME;
		public static eMMType MM_MODE;
		public static string MULTI_PLAYER;
		public static float MinimumKamcordInGameRecordingTimeForButtonToAppearInSessionResult;
		public static string NEXT_LEVEL;
		public static string OPTION_MENU;
		public static eSnowboardGameMode PRE_TUTORIAL_GAME_MODE;
		public static Vector3 PURCHASE_BUTTON_SCALE;
		public static string PrefabLanguageSuffix;
		public static string RRPanelURL;
		public static string SESSION_RESULT;
		public static float SESSION_TIME_ROLLING_TIME;
		public static string SKATE_SHOP;
		public static float[] SOUNDFX_FACTOR;
		public static string UI_PREFAB_BASE_PATH;
		public static string UPGRADE_LITE;
		public static float WIDTH_RATIO;
		public static string encryptKey;
		public static string GetLocalyticNameForScene(string sceneName) { throw new System.NotImplementedException(); }
		public static string GetResolutionText() { throw new System.NotImplementedException(); }
		public static void ShowTrickList() { }
	}
}
