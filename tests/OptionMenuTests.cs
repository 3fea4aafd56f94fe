/*
 * Drives the options screen through its settings, profile and languages tabs and checks what each
 * shows and changes. Open resets the screen's static tab memory, starts the game, names the rider,
 * runs any extra commands and taps OPTIONS. Passing Play.Data instead of null restarts over the
 * saved profile, which is how the tests check that changes persist. Row reads a settings row's
 * TOGGLE_TEXT label, and the tests compare labels with profile values, static SnowboardConst
 * settings and the printed popup, analytics, billing and url lines.
 */
using System.Collections.Generic;
using System.Linq;
using EldaDor;
using EldaDor.UI;
using RR_GameplayFramework;
using UnityEngine;
using Xunit;

public class OptionMenuTests
{
	/// <summary>Starts the game as a named rider and opens the options.</summary>
	static List<string> Open(string device = "phone", string data = null, params string[] before)
	{
		// A new run of the program starts the screen's remembered tab over.
		System.Reflection.FieldInfo tab = typeof(OptionMenuHandler).GetField("currentState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		// currentState is static, so its value outlives a game restart; setting it back to its
		// zeroth value makes every Open start on the Settings tab, which the first test checks.
		tab.SetValue(null, System.Enum.ToObject(tab.FieldType, 0));
		// A null data folder gives a fresh temporary folder and a new profile; reusing Play.Data
		// restarts with the profile saved there.
		Play.Start(false, device, data);
		Play.Do("type snowy", "tap BTN_OK");
		Play.Do(before);
		Play.Do("tap OPTIONS");
		return Play.Do("screen");
	}

	static string Row(string row)
	{
		// Finds the named row under the options screen, then the TOGGLE_TEXT label inside it, so
		// rows are read by object name rather than by printed order.
		return Utils.FindChildByName(Utils.FindChildByName(Play.Find<OptionMenuHandler>().gameObject, row), "TOGGLE_TEXT").GetComponent<SpriteText>().text;
	}

	[Fact]
	public void OpeningShowsTheSettingsTabWithTheProfilesValues()
	{
		List<string> screen = Open();
		Assert.Contains("scene: option_menu", screen);
		foreach (string line in new[] { "TITLE_TEXT: Settings", "NAME: Name: SNOWY", "PTS: 0 EXP", "SETTINGS_BTN [ON]", "PROFILES_BTN [OFF]", "LANGUAGES_BTN [OFF]" })
			Assert.Contains(line, screen);
		// A new profile's defaults, listed in the same order as the row names below.
		Assert.Equal(new[] { "Max", "Max", "Tilt", "Medium", "Local", "Off" },
			new[] { "MUSIC_FX", "SOUND_FX", "STEERING", "TRUCKS_FX", "LB_DEFAULT", "LB_AUTO_SUBMIT" }.Select(Row));
		// This Open restarts the game as a firetv device, where the steering row is left out; the
		// next assertion still checks the earlier phone screen.
		Assert.DoesNotContain("STEERING: Steering", Open("firetv"));
		Assert.DoesNotContain("VIDEO: Video recording", screen);
		Assert.DoesNotContain(Play.Lines, l => l.Contains("exception"));
	}

	[Fact]
	public void GameSettingsCycleBothWaysAndAreKeptAfterRestart()
	{
		Open();
		// Left lowers the level one step and wraps from Off back to Max, so five taps from the
		// default Max visit every level.
		string[] music = { "High", "Medium", "Low", "Off", "Max" };
		foreach (string label in music)
		{
			Play.Do("tap MUSIC_FX/LEFT");
			Assert.Equal(label, Row("MUSIC_FX"));
			// The music player's volume follows the level by indexing SOUNDFX_FACTOR with the
			// level's number.
			Assert.Equal(SnowboardConst.SOUNDFX_FACTOR[(int)Play.Profile.GetMusicLevel()], Play.Find<UISoundController>().UIMusic.volume);
		}
		// Right from Max wraps to Off, which zeroes the global effects volume.
		Play.Do("tap SOUND_FX/RIGHT");
		Assert.Equal("Off", Row("SOUND_FX"));
		Assert.Equal(0f, SnowboardConst.GLOBAL_SFX_VOLUME);
		// Two lefts from Off go to Max and then High, giving a global volume of 0.75.
		Play.Do("tap SOUND_FX/LEFT", "tap SOUND_FX/LEFT");
		Assert.Equal(AudioLevel.HIGH, Play.Profile.GetSfxLevel());
		Assert.Equal(0.75f, SnowboardConst.GLOBAL_SFX_VOLUME);
		// Three lefts from Medium wrap through Low and Off to Max.
		Play.Do("tap TRUCKS_FX/LEFT", "tap TRUCKS_FX/LEFT", "tap TRUCKS_FX/LEFT");
		Assert.Equal("Max", Row("TRUCKS_FX"));
		Play.Do("tap STEERING/RIGHT", "tap LB_DEFAULT/LEFT", "tap LB_AUTO_SUBMIT/RIGHT", "tap MUSIC_FX/RIGHT");
		Assert.Equal(new[] { "Stick", "Online", "On", "Off" }, new[] { "STEERING", "LB_DEFAULT", "LB_AUTO_SUBMIT", "MUSIC_FX" }.Select(Row));
		// Leaving the screen saves the profile, and the restart below reloads it from the same
		// folder.
		Play.Do("tap BTN_BACK");
		Open("phone", Play.Data);
		Assert.Equal(new[] { "Off", "High", "Stick", "Max", "Online", "On" },
			new[] { "MUSIC_FX", "SOUND_FX", "STEERING", "TRUCKS_FX", "LB_DEFAULT", "LB_AUTO_SUBMIT" }.Select(Row));
		Assert.Equal(SteeringSystem.STICK, Play.Profile.GetSteeringSystem());
	}

	[Fact]
	public void HowToPlayYesStartsTheTutorial()
	{
		Open();
		// The current mode is set first so the tutorial has a mode to remember.
		SnowboardConst.GAME_MODE = eSnowboardGameMode.Freestyle;
		Assert.Contains(Play.Do("tap BTN_HOW_TO_PLAY"), l => l.StartsWith("popup: Tutorial") && l.EndsWith("BTN_YES BTN_NO"));
		Assert.Contains("scene: tutorial (not in this project)", Play.Do("tap BTN_YES"));
		Assert.Equal(eSnowboardGameMode.Freestyle, SnowboardConst.PRE_TUTORIAL_GAME_MODE);
		Assert.Equal(eSnowboardGameMode.Tutorial, SnowboardConst.GAME_MODE);
		Assert.Equal("SnowboardTutorialGame", RRWorldInfo.Instance.GetPendingGame().GameModePrefab);
	}

	[Fact]
	public void TrickListShowsAndGivesTheGamepadFocusBack()
	{
		Open(before: "pad on");
		OptionMenuHandler menu = Play.Find<OptionMenuHandler>();
		// Three ups from the initial focus reach the trick list button.
		Play.Do("key up", "key up", "key up");
		Assert.Equal("MoveList", menu.currentNav.CallBack);
		// Opening the trick list clears the menu's focus so the gamepad drives the list instead.
		Assert.Contains("TRICK_1: Ollie", Play.Do("key ok", "screen"));
		Assert.Null(menu.currentNav);
		// Back closes the list and gives focus back to the button that opened it.
		Play.Do("key back");
		Assert.Null(Play.Find<TrickListHandler>());
		Assert.Equal("MoveList", menu.currentNav.CallBack);
		Assert.Equal("scene: option_menu", Play.Do("screen")[0]);
		// Opening and closing by touch also leaves no trick list behind.
		Play.Do("tap BTN_TRICK_LIST", "tap BTN_CLOSE");
		Assert.Null(Play.Find<TrickListHandler>());
	}

	[Fact]
	public void TermsAskThenOpenTheAddressOrSayOffline()
	{
		Open();
		// Online, the terms button asks first and yes opens an http address; offline, the same tap
		// only warns.
		Assert.Contains(Play.Do("tap BTN_TERMS"), l => l.StartsWith("popup: Warning") && l.EndsWith("BTN_YES BTN_NO"));
		Assert.Contains(Play.Do("tap BTN_YES"), l => l.StartsWith("open url: http"));
		List<string> offline = Play.Do("net off", "tap BTN_TERMS");
		Assert.Contains(offline, l => l.StartsWith("popup: Warning | No internet"));
		Assert.DoesNotContain(offline, l => l.StartsWith("open url"));
	}

	[Fact]
	public void ProfileTabShowsTheDetailsFromProfileAndDatabase()
	{
		Open();
		// EXP is added after the options opened; the profile tab reads it when the tab is tapped,
		// so 12,345 shows.
		Play.Profile.AddEXP(12345);
		List<string> screen = Play.Do("tap PROFILES_BTN", "screen");
		SnowboardGameDatabase db = SnowboardGameDatabase.Instance;
		Assert.Contains("TITLE_TEXT: Profile", screen);
		Assert.Contains("1_NAME: SNOWY", screen);
		Assert.Contains("3_EXP_POINT: 12,345", screen);
		// Expected counts come from the same database calls, so the test holds for whatever
		// content the database has.
		Assert.Contains("4_ACHIEVEMENT: 0/" + db.AchievementDefinitions.Count, screen);
		Assert.Contains("5_OBJECTIVES: 0/" + db.GetTotalObjectiveCount(), screen);
		Assert.Contains("6_LOCATION: " + db.GetUnlockedLevelCountForProgress(Play.Profile) + "/" + db.GetLevelCountForProgress(), screen);
		// The outfit row counts characters and outfits together.
		Assert.Contains("7_OUTFIT: " + (db.GetUnlockedOutfitCountForProgress() + db.GetUnlockedCharacterCountForProgress()) + "/" + (db.GetCharacterCountForProgress() + db.GetOutfitCountForProgress()), screen);
		Assert.Contains("8_BOARD_TRUCK_WHEEL: " + db.GetUnlockedBoardCountForProgress() + "/" + db.GetBoardCountForProgress(), screen);
		Assert.Contains("9_PROGRESS: " + Play.Profile.GetProgress() + "%", screen);
	}

	[Fact]
	public void RenameTakesAValidNameAndWarnsOnAnInvalidOne()
	{
		Open();
		Play.Do("tap PROFILES_BTN", "tap BTN_RENAME");
		// Punctuation alone and the name player are refused with a warning, and BTN_OK returns to
		// the still open keyboard.
		Assert.Contains(Play.Do("type !!!"), l => l.StartsWith("popup: Warning"));
		Play.Do("tap BTN_OK");
		Assert.NotNull(TouchScreenKeyboard.Current);
		Assert.Contains(Play.Do("type player"), l => l.StartsWith("popup: Warning"));
		Play.Do("tap BTN_OK");
		// A valid name is upper-cased in both the header and the profile row, and it survives a
		// restart.
		List<string> screen = Play.Do("type Frosty 2", "screen");
		Assert.Contains("NAME: Name: FROSTY 2", screen);
		Assert.Contains("1_NAME: FROSTY 2", screen);
		Play.Do("tap BTN_BACK");
		Assert.Contains("NAME: Name: FROSTY 2", Open("phone", Play.Data));
	}

	[Fact]
	public void ResetStartsTheProfileOverButKeepsTheUpdateFlag()
	{
		Open();
		// These changes give the reset something to undo, and the update popup flag shows what
		// reset carries over.
		Play.Profile.SetHasShownUpdatePopup(true);
		Play.Profile.AddEXP(500);
		Play.Profile.SetMusicLevel(AudioLevel.LOW);
		Play.Profile.SetPlayerEmail("a@b.co");
		Play.Profile.UnlockedAchievements.Add("FIRST_RUN");
		Play.Do("tap PROFILES_BTN", "tap BTN_RESET");
		List<string> lines = Play.Do("tap BTN_YES", "screen");
		// Reset also asks the game network to clear achievements and brings the music level back
		// to Max.
		Assert.Contains("game network: reset achievements", lines);
		Assert.Contains("NAME: Name: PLAYER", lines);
		Assert.Contains("3_EXP_POINT: 0", lines);
		Assert.Contains("PLAYER_EMAIL: Add your e-mail to hear about new courses and events.", lines);
		Assert.Equal(AudioLevel.MAX, Play.Profile.GetMusicLevel());
		Assert.Empty(Play.Profile.UnlockedAchievements);
		Assert.True(Play.Profile.GetHasShownUpdatePopup());
		Assert.False(SnowboardAchievementController.instance.wasAchievementAdded);

		// With the flag false before reset it stays false, so reset keeps the flag as it was
		// rather than setting it.
		Play.Profile.SetHasShownUpdatePopup(false);
		Play.Do("tap BTN_RESET", "tap BTN_YES");
		Assert.False(Play.Profile.GetHasShownUpdatePopup());
	}

	[Fact]
	public void RestorePurchasesIsLoggedAndAskedOfTheStore()
	{
		Open();
		List<string> lines = Play.Do("tap PROFILES_BTN", "tap BTN_RESTORE");
		Assert.Contains("analytics: Options_RestorePurchases {RestorePurchases=RestorePurchases}", lines);
		Assert.Contains(lines, l => l.StartsWith("billing: restore"));
	}

	[Fact]
	public void FacebookAndTwitterTryToSignInOrSayOffline()
	{
		Open();
		Play.Do("tap PROFILES_BTN");
		// Online, each social button starts a login and the button still offers to connect;
		// offline, each tap warns, and BTN_OK closes the first warning before the second tap.
		Assert.Contains(Play.Do("tap BTN_FB"), l => l.StartsWith("facebook: login"));
		Assert.Contains(Play.Do("tap BTN_TWITTER"), l => l.StartsWith("twitter: login"));
		Assert.Contains("BTN_FB: Connect Facebook", Play.Do("screen"));
		Play.Do("net off");
		Assert.Contains(Play.Do("tap BTN_FB"), l => l.StartsWith("popup: Warning | No internet"));
		Play.Do("tap BTN_OK");
		Assert.Contains(Play.Do("tap BTN_TWITTER"), l => l.StartsWith("popup: Warning | No internet"));
	}

	[Fact]
	public void EmailIsSentToTheScoreServerShownAndStored()
	{
		// The score server runs on a free loopback port, and SERVER_URL points to it only while
		// the body runs.
		Play.WithScoreServer(url =>
		{
			Open();
			Play.Do("tap PROFILES_BTN", "tap BTN_MAIL");
			// An invalid address asks whether to try again; yes reopens the keyboard.
			Assert.Contains(Play.Do("type nope"), l => l.StartsWith("popup: Invalid") && l.EndsWith("BTN_YES BTN_NO"));
			Play.Do("tap BTN_YES");
			// The address is shown upper-cased but stored as typed, and the wait lets the server's
			// OK reply arrive.
			List<string> lines = Play.Do("type Me@Example.com|", "wait 2", "screen");
			Assert.Contains("log: OK", lines);
			Assert.Contains("PLAYER_EMAIL: ME@EXAMPLE.COM", lines);
			Assert.Equal("Me@Example.com", Play.Profile.GetPlayerEmail());
			Assert.Contains(Play.Do("net off", "tap BTN_MAIL"), l => l.StartsWith("popup: Warning | No internet"));
		});
	}

	[Fact]
	public void ChoosingALanguageReloadsTheScreenInItAndIsKept()
	{
		Open();
		Play.Profile.AddEXP(12345);
		List<string> screen = Play.Do("tap LANGUAGES_BTN", "screen");
		// All ten language buttons are shown with English on by default, and tapping the current
		// language keeps it.
		Assert.Equal(10, new[] { "EN", "FR", "DE", "IT", "ES", "PT", "RU", "JA", "KO", "ZH" }.Count(c => screen.Any(l => l.StartsWith(c + " ["))));
		Assert.Contains("EN [ON]", screen);
		Assert.Contains("EN [ON]", Play.Do("tap EN", "screen"));
		screen = Play.Do("tap DE", "screen");
		Assert.Contains("DE [ON]", screen);
		Assert.Contains("EN [OFF]", screen);
		Assert.Contains("LANGUAGES_BTN [ON]", screen);
		// German reloads the screen on the languages tab and groups the EXP digits with a period.
		Assert.Contains("PTS: 12.345 EXP", screen);
		Assert.Equal(LanguageCode.DE, Play.Profile.profileLanguage);
		Assert.Equal(LanguageCode.DE, Language.CurrentLanguage());
		// The restart reuses the saved folder, and German is still on.
		Assert.Contains("DE [ON]", Open("phone", Play.Data, "tap LANGUAGES_BTN").Concat(Play.Do("tap LANGUAGES_BTN", "screen")));
		// The settings title is no longer the English one.
		Assert.DoesNotContain("TITLE_TEXT: Settings", Play.Do("tap SETTINGS_BTN", "screen"));
	}

	[Fact]
	public void BackLogsTheSettingsAndBuyOpensTheShop()
	{
		Open();
		List<string> back = Play.Do("tap BTN_BACK");
		// Leaving logs every setting in one event; these are a new profile's values.
		Assert.Contains("analytics: Options_AllData {SteeringModeUsed=TILT,SensitivityUsed=MEDIUM,MusicVolumeUsed=MAX,SFXVolumeUsed=MAX,LanguageUsed=EN}", back);
		Assert.Contains("scene: main_menu", back);
		Open();
		Assert.Contains("scene: skate_shop", Play.Do("tap BTN_BUY_PTS"));
	}

	[Fact]
	public void GamepadMovesAlongTheGraphAndSelectsTabs()
	{
		Open(before: "pad on");
		OptionMenuHandler menu = Play.Find<OptionMenuHandler>();
		// Focus starts on back, and six ups reach the settings tab button.
		Assert.Equal("OnBack", menu.currentNav.CallBack);
		Play.Do("key up", "key up", "key up", "key up", "key up", "key up");
		Assert.Equal("OnGameSettings", menu.currentNav.CallBack);
		// Moving right along the tab buttons selects each tab as focus lands on it.
		List<string> screen = Play.Do("key right", "screen");
		Assert.Contains("TITLE_TEXT: Profile", screen);
		Assert.Equal(new[] { "SETTINGS_BTN [OFF]", "PROFILES_BTN [ON]", "LANGUAGES_BTN [OFF]" }, screen.FindAll(l => l.EndsWith("_BTN [ON]") || l.EndsWith("_BTN [OFF]")));
		screen = Play.Do("key right", "screen");
		Assert.Contains("TITLE_TEXT: Language", screen);
		Assert.Equal(new[] { "SETTINGS_BTN [OFF]", "PROFILES_BTN [OFF]", "LANGUAGES_BTN [ON]" }, screen.FindAll(l => l.EndsWith("_BTN [ON]") || l.EndsWith("_BTN [OFF]")));
		screen = Play.Do("key down", "screen");
		// Down from the languages tab lands on the French entry without choosing it.
		Assert.Equal("SwitchToFrench", menu.currentNav.CallBack);
		Assert.Contains("EN [ON]", screen);
		Assert.Contains("FR [OFF]", screen);
		Assert.Contains("EN [OFF]", Play.Do("key left", "key ok", "screen"));
		Assert.Equal(LanguageCode.EN, Language.CurrentLanguage());
		screen = Play.Do("key right", "screen");
		Assert.Contains("EN [ON]", screen);
		Assert.Contains("FR [OFF]", screen);
		// Back first closes the terms popup and stays in the options; only a second back leaves
		// for the main menu.
		Play.Do("tap SETTINGS_BTN", "tap BTN_TERMS");
		Assert.Equal("scene: option_menu", Play.Do("key back", "screen")[0]);
		Assert.Contains("scene: main_menu", Play.Do("key back"));
	}

	[Fact]
	public void AnAchievementUnlockedHereShowsPlusAndRollsIntoTheHeader()
	{
		// The cheat earns an achievement worth 2,500 EXP before the options open, so the header
		// starts at 0 with the gain shown beside it.
		List<string> screen = Open(before: "cheat UnlockAllBoards");
		Assert.Contains("PTS: 0 EXP", screen);
		Assert.Contains("EXP: +2,500 EXP", screen);
		Assert.Equal(2500, Play.Profile.profileEXP);
		// Midway the header shows a count between 0 and 2,500; once it finishes, the gain line is
		// gone.
		Assert.Contains(Play.Do("wait 3", "screen"), l => l.StartsWith("PTS: ") && l != "PTS: 0 EXP" && l != "PTS: 2,500 EXP");
		screen = Play.Do("wait 3", "screen");
		Assert.Contains("PTS: 2,500 EXP", screen);
		Assert.DoesNotContain(screen, l => l.StartsWith("EXP: "));
	}
}
