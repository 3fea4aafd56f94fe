/*
 * These tests check the main menu through the Play host and through Host.Run, which advances game
 * time. They cover the intro slide-in and the input lock, the first-launch popups (name box,
 * update notice, queued achievements), the mode and menu buttons, the exit and more-games
 * confirmations, gamepad focus, TV device variants, cheats and resuming from pause. Menu yields a
 * main menu with no popup open; Reload loads the scene again and runs it for a given time; Child
 * and Focus read the menu prefab and the current navigation target.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using EldaDor;
using EldaDor.UI;
using RR_GameplayFramework;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	/// <summary>A started game at the main menu, its first-launch popups closed.</summary>
	static void Menu(bool lite = false, string device = "phone")
	{
		Play.Start(lite, device);
		// Cancel closes the name box and BTN_OK closes the update notice that follows it; the
		// check guards the tests that expect a menu with no popup open.
		Play.Do("cancel", "tap BTN_OK");
		Assert.Null(PopUpController.GetInstance().ActivePopup);
	}

	/// <summary>Opens the main menu anew and runs its first frames.</summary>
	static void Reload(float seconds)
	{
		Application.LoadLevel(SnowboardConst.MAIN_MENU);
		Host.Run(seconds);
	}

	static GameObject Child(string name)
	{
		return Utils.FindChildByName(Play.Find<MainMenuHandler>().prefabGO, name);
	}

	static string Focus()
	{
		MainMenuHandler menu = Play.Find<MainMenuHandler>();
		// This is null when nothing holds focus, as while a popup is open.
		return menu.currentNav == null ? null : menu.currentNav.owner.name;
	}

	[Fact]
	public void IntroLocksInputForASecondAndShowsTheMusicBarForItsTime()
	{
		Menu();
		Reload(0.05f);
		// At 0.05 seconds the buttons are still off to the sides: BIGAIR is right of 10 and
		// RR_MORE is left of −10.
		Assert.True(Child("BIGAIR").transform.localPosition.x > 10);
		Assert.True(Child("RR_MORE").transform.localPosition.x < -10);
		// At 0.55 seconds BIGAIR has reached x 0 (to three decimals), yet input is still blocked,
		// so the SHOP tap opens nothing; by the end of that tap the lock is gone and the music bar
		// shows.
		Host.Run(0.5f);
		Assert.True(UIManager.instance.blockInput);
		Assert.Equal(0f, Child("BIGAIR").transform.localPosition.x, 3);
		Assert.False(Child("UI_MUSIC").activeSelf);
		Assert.DoesNotContain("scene: skate_shop", Play.Do("tap SHOP"));
		Assert.False(UIManager.instance.blockInput);
		Assert.True(Child("UI_MUSIC").activeSelf);
		Assert.Contains("MUSIC_TEXT: " + Language.Get("ui_music"), Play.Do("screen"));
		Play.Do("wait 5");
		Assert.False(Child("UI_MUSIC").activeSelf);

		// music OFF: the bar never comes
		Play.Profile.SetMusicLevel(AudioLevel.OFF);
		Reload(3f);
		Assert.False(Child("UI_MUSIC").activeSelf);
	}

	[Fact]
	public void FirstLaunchStoresTheTypedNameAndAsksOnce()
	{
		List<string> start = Play.Start();
		Assert.Contains(start, l => l.StartsWith("popup: " + Language.Get("popup_create_profile_name_title")));
		// The typed "sn@owy!" is stored as "SNOWY": letters are kept in upper case and other
		// characters are dropped, both on the profile and on the main player.
		Play.Do("type sn@owy!");
		Assert.Equal("SNOWY", Play.Profile.GetPlayerName());
		Assert.Equal("SNOWY", RRWorldInfo.Instance.GetMainPlayer().Name);

		// Restarting with the same saved data keeps the name, and the box is not asked again.
		start = Play.Start(data: Play.Data);
		Assert.Equal("SNOWY", Play.Profile.GetPlayerName());
		Assert.DoesNotContain(start, l => l.StartsWith("popup: " + Language.Get("popup_create_profile_name_title")));
	}

	[Fact]
	public void AnInvalidNameWarnsAndAsksAgainAndCancelGoesOn()
	{
		string box = "popup: " + Language.Get("popup_create_profile_name_title");
		string warning = "popup: " + Language.Get(EN_LANG.WARNING_TEXT) + " | " + Language.Get("popup_not_valid_text");
		Play.Start();
		// Both "!!!" and "player" are refused with the warning, and BTN_OK brings the name box
		// back.
		foreach (string name in new[] { "!!!", "player" })
		{
			Assert.Contains(warning, Play.Do("type " + name)[0]);
			Assert.StartsWith(box, Play.Do("tap BTN_OK")[0]);
		}
		// After a cancel the name stays unset, the update notice follows, and the box is marked as
		// shown.
		Assert.Equal("", Play.Profile.GetPlayerName() ?? "");
		Assert.StartsWith("popup: " + Language.Get("update_start_popup_content_title"), Play.Do("cancel")[0]);
		Assert.True(Play.Profile.GetHasShownCreatePopfile());
	}

	[Fact]
	public void ClosingTheUpdatePopupStoresTheFlagAndShowsQueuedAchievementsWhoseEXPIsAdded()
	{
		Play.Start();
		Assert.StartsWith("popup: " + Language.Get("update_start_popup_content_title"), Play.Do("cancel")[0]);
		// One finished freestyle session unlocks FIRST_RUN, and double EXP is on, so its reward
		// should be counted twice.
		Play.Profile.CompletedFreestyleSessions = 1;
		Play.Profile.IsDoubleEXP = true;
		RRAchievement first = SnowboardGameDatabase.Instance.AchievementDefinitions.Single(a => a.name == "FIRST_RUN").GetComponent<RRAchievement>();
		Assert.True(first.IsUnlocked(Play.Profile));
		long exp = Play.Profile.profileEXP;

		Assert.StartsWith("popup: " + Language.Get("achievement_unlocked_title"), Play.Do("tap BTN_OK")[0]);
		Assert.True(Play.Profile.GetHasShownUpdatePopup());
		// Closing the achievement popup opens nothing else, and the EXP has grown by 2 ×
		// EXPReward.
		Assert.Empty(Play.Do("tap BTN_OK"));
		Assert.Equal(exp + 2 * first.EXPReward, Play.Profile.profileEXP);

		Reload(3f);
		Assert.Null(PopUpController.GetInstance().ActivePopup);
	}

	[Fact]
	public void ModeButtonsSetTheModeAndOpenTheCharacterRoom()
	{
		Menu();
		var modes = new Dictionary<string, (string tag, eSnowboardGameMode mode)> {
			{ "FREESTYLE", ("Freestyle", eSnowboardGameMode.Freestyle) }, { "HALFPIPE", ("Halfpipe", eSnowboardGameMode.Halfpipe) },
			{ "BIGAIR", ("BigAir", eSnowboardGameMode.BigAir) }, { "MULTIPLAYER", ("Multiplayer", eSnowboardGameMode.Multiplayer) } };
		foreach (var m in modes)
		{
			Reload(1.1f);
			// GAME_MODE is reset before each tap, so the later check proves that the tap set the
			// mode; Reload(1.1f) gets past the one-second lock.
			SnowboardConst.GAME_MODE = eSnowboardGameMode.Any;
			List<string> lines = Play.Do("tap " + m.Key);
			Assert.Contains("analytics: MainMenu_ButtonClicked {MainMenuButtonsClicked=" + m.Value.tag + "}", lines);
			Assert.Contains(lines, l => l.StartsWith("scene: " + SnowboardConst.CHARA_MOD));
			Assert.Equal(m.Value.mode, SnowboardConst.GAME_MODE);
		}

		Menu(lite: true);
		Assert.Contains("MULTIPLAYER: " + Language.Get("main_menu_btn_upgrade"), Play.Do("screen"));
		// NEXT_LEVEL is cleared so the check shows that the lite upgrade tap sets it to the main
		// menu, without an analytics event.
		SnowboardConst.NEXT_LEVEL = null;
		List<string> lite = Play.Do("tap MULTIPLAYER");
		Assert.Contains(lite, l => l.StartsWith("scene: " + SnowboardConst.UPGRADE_LITE));
		Assert.DoesNotContain(lite, l => l.StartsWith("analytics:"));
		Assert.Equal(SnowboardConst.MAIN_MENU, SnowboardConst.NEXT_LEVEL);
	}

	[Fact]
	public void TheCancelledNameBoxAndWhatsNewAreNotShownAgainAfterARestart()
	{
		Play.Start();
		Play.Do("cancel", "tap BTN_OK");
		Assert.DoesNotContain(Play.Start(data: Play.Data), l => l.StartsWith("popup:"));
	}

	[Fact]
	public void MenuButtonsOpenTheirScenesAndTheLeaderboardKnowsItsCaller()
	{
		Menu();
		LeaderBoardHandlerHelper helper = SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper;
		// Values left over from an earlier caller are set on purpose; tapping HIGH_SCORE must
		// reset the caller to MAIN_MENU and hide Continue.
		helper.KEY_LEADERBOARD_LOADER = SnowboardConst.SESSION_RESULT;
		helper.LeaderboardHasContinueBtn = true;
		Assert.Contains("scene: " + SnowboardConst.LEADER_BOARD, Play.Do("tap HIGH_SCORE"));
		Assert.Equal(SnowboardConst.MAIN_MENU, helper.KEY_LEADERBOARD_LOADER);
		Assert.False(helper.LeaderboardHasContinueBtn);
		foreach (var b in new[] { ("EXTRAS", SnowboardConst.EXTRAS_MENU), ("ACHIEVEMENTS", SnowboardConst.ACHIEVEMENT), ("SHOP", SnowboardConst.SKATE_SHOP) })
		{
			Reload(1.1f);
			Assert.Contains(Play.Do("tap " + b.Item1), l => l.StartsWith("scene: " + b.Item2));
		}
	}

	[Fact]
	public void ExitAsksOnceAndNoClosesTheQuestion()
	{
		Menu();
		string quit = "popup: " + Language.Get(EN_LANG.WARNING_TEXT) + " | " + Language.Get(EN_LANG.QUIT_APP) + " | BTN_YES BTN_NO";
		// Three taps yield only one quit popup.
		List<string> lines = Play.Do("tap EXIT", "tap EXIT", "tap EXIT");
		Assert.Equal(new[] { quit }, lines.Where(l => l.StartsWith("popup:")));
		Play.Do("tap BTN_NO");
		Assert.Null(PopUpController.GetInstance().ActivePopup);
		// the device back key asks too; while the question is open, back answers no
		Assert.Equal(new[] { quit }, Play.Do("key back"));
		Play.Do("key back");
		Assert.Null(PopUpController.GetInstance().ActivePopup);
	}

	[Fact]
	public void ExitYesEndsTheProgram()
	{
		string host = Path.Combine(System.AppContext.BaseDirectory, "Host.dll");
		// A separate host process, with a fresh temporary data folder, takes the commands on
		// standard input; after BTN_YES it ends, so the final screen command prints no menu.
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + host + "\" --data \"" + Directory.CreateTempSubdirectory("game").FullName + "\"");
		info.RedirectStandardInput = info.RedirectStandardOutput = true;
		using Process p = Process.Start(info);
		p.StandardInput.Write("cancel\ntap BTN_OK\ntap EXIT\ntap BTN_YES\nscreen\n");
		p.StandardInput.Flush();
		// Reading to the end before waiting returns when the process closes its output, so a full
		// pipe cannot stall the wait.
		string output = p.StandardOutput.ReadToEnd();
		Assert.True(p.WaitForExit(60000));
		Assert.Contains("BTN_YES BTN_NO", output);
		Assert.DoesNotContain("[FREESTYLE]", output);
	}

	[Fact]
	public void MoreGamesConfirmsThenOpensThePageOrSaysOffline()
	{
		Menu();
		Assert.Contains("popup: " + Language.Get("popup_confirm_title") + " | " + Language.Get("popup_open_url_text") + " | BTN_CONFIRM BTN_CANCEL", Play.Do("tap RR_MORE"));
		// The static flag stays set while the confirm popup is open and is cleared by cancel, or
		// by OK on the offline warning.
		Assert.True(MainMenuHandler.m_isPopupShowing);
		Assert.Contains("open url: " + SnowboardConst.RRPanelURL, Play.Do("tap BTN_CONFIRM"));
		Play.Do("tap RR_MORE", "tap BTN_CANCEL");
		Assert.False(MainMenuHandler.m_isPopupShowing);

		// With the network off, confirming shows the in-app error warning in place of opening the
		// page.
		List<string> off = Play.Do("net off", "tap RR_MORE", "tap BTN_CONFIRM");
		Assert.DoesNotContain(off, l => l.StartsWith("open url"));
		Assert.Contains("popup: " + Language.Get("popup_warning_title") + " | " + Language.Get("popup_inapp_error_text") + " | BTN_OK", off);
		Play.Do("tap BTN_OK");
		Assert.False(MainMenuHandler.m_isPopupShowing);
	}

	[Fact]
	public void MobileAssociatesIsHiddenUnlessActiveInLiteAndOpensItsLink()
	{
		Menu();
		Assert.False(Child("AMAZON_MOBILE").activeSelf);
		Menu(lite: true);
		Assert.False(Child("AMAZON_MOBILE").activeSelf);
		// The button is hidden in both the full and the lite build; it is forced on here so that
		// its confirmation and its link can be checked.
		Child("AMAZON_MOBILE").SetActive(true);
		Assert.Contains("BTN_CONFIRM BTN_CANCEL", Play.Do("tap AMAZON_MOBILE").Single());
		Assert.Contains(Play.Do("tap BTN_CONFIRM"), l => l.StartsWith("mobile associates: open"));
	}

	[Fact]
	public void TheGamepadMovesAlongTheGraphPressesAndKeepsFocusOverPopups()
	{
		Menu();
		// A joystick is registered before the reload, so the new menu starts with focus on
		// FREESTYLE.
		EngineHost.Joysticks.Add("Gamepad");
		Reload(1.1f);
		Assert.Equal("FREESTYLE", Focus());
		// slots: left, right, up, down; hidden targets are passed over (AMAZON_MOBILE before EXIT)
		foreach (var step in new[] { ("down", "HALFPIPE"), ("left", "RR_MORE"), ("up", "EXIT"), ("right", "ACHIEVEMENTS"),
			("left", "EXIT"), ("down", "FREESTYLE"), ("right", "FREESTYLE"), ("up", "OPTIONS"), ("left", "EXTRAS"), ("right", "OPTIONS") })
		{
			Play.Do("key " + step.Item1);
			Assert.Equal(step.Item2, Focus());
		}

		// From OPTIONS, down and then left lands on RR_MORE; pressing ok opens its popup and focus
		// is dropped, and after back closes the popup, focus returns to RR_MORE.
		Play.Do("key down", "key left");
		Assert.Equal("RR_MORE", Focus());
		Assert.Contains(Play.Do("key ok"), l => l.Contains("BTN_CONFIRM BTN_CANCEL"));
		Assert.Null(Focus());
		Play.Do("key down");
		Play.Do("key back");
		Assert.Null(PopUpController.GetInstance().ActivePopup);
		Assert.Equal("RR_MORE", Focus());
	}

	[Fact]
	public void TVDevicesHideMoreGamesOrShowTheCalibrationTipFirst()
	{
		Menu(device: "googletv");
		Assert.DoesNotContain("[RR_MORE]", Play.Do("screen"));

		// On firetv the calibration tip comes before the name box, and closing it stores the flag
		// and opens the box.
		List<string> start = Play.Start(device: "firetv");
		Assert.Contains("popup: " + Language.Get("popup_tips_title") + " | " + Language.Get("tip_firetv_calibration") + " | BTN_OK", start);
		Assert.DoesNotContain(start, l => l.StartsWith("popup: " + Language.Get("popup_create_profile_name_title")));
		Assert.StartsWith("popup: " + Language.Get("popup_create_profile_name_title"), Play.Do("tap BTN_OK")[0]);
		Assert.True(Play.Profile.GetHasShownFireTVTip());
	}

	[Fact]
	public void CheatsWorkWhileTheMenuIsOpenOnly()
	{
		Menu();
		SnowboardGameDatabase db = SnowboardGameDatabase.Instance;
		Play.Do("cheat UnlimitedEXP", "cheat UnlockAllTracks", "cheat UnlockAllBoards", "cheat UnlockAllCharacters", "cheat UnlockAllOutfits");
		Assert.Equal(999999, Play.Profile.profileEXP);
		Assert.All(db.LevelDefinitions, l => Assert.Contains(l.ID, Play.Profile.purchasedLevels));
		Assert.All(db.BoardDefinitions, b => Assert.Contains(b.ID, Play.Profile.purchasedBoards));
		Assert.All(db.CharacterDefinitions, c => Assert.True(Play.Profile.GetCharacterProgress(c.ID).isPurchased && Play.Profile.GetCharacterProgress(c.ID).isFifthOutfitPurchased));

		// The Congrats cheat points the congrats helper's next scene at the main menu and leaves
		// the EXP at 999999.
		Assert.Contains("scene: " + SnowboardConst.CONGRATS + " (not in this project)", Play.Do("cheat Congrats"));
		Assert.Equal(SnowboardConst.MAIN_MENU, SnowboardMenuHelper.Instance.CongratsHandlerHelper.NEXT_SCENE);
		Assert.Equal(999999, Play.Profile.profileEXP);
		// Once the menu has been left, the same cheat is no longer found.
		Assert.Contains("log: no cheat named UnlockAllBoards", Play.Do("cheat UnlockAllBoards"));
	}

	[Fact]
	public void ResumingClearsTheInputLock()
	{
		Menu();
		Reload(1.1f);
		// The lock is set by hand after the intro's own lock has passed, so only pause off can
		// clear it.
		UIManager.instance.LockInput();
		Play.Do("pause on");
		Assert.True(UIManager.instance.blockInput);
		Play.Do("pause off");
		Assert.False(UIManager.instance.blockInput);
		Assert.Contains(Play.Do("tap SHOP"), l => l.StartsWith("scene: " + SnowboardConst.SKATE_SHOP));
	}
}
