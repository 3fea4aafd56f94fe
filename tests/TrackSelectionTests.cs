/*
 * Drives the game through Play's text commands and checks the logged lines and profile state for
 * the track selection screen and the loading screen that follows it. Most tests begin with Open,
 * which restarts the game, so each scenario starts from a new profile unless saved data is passed
 * back in. Commands return the lines they produced, while Play.Lines holds everything logged since
 * the start, which the exception checks scan. The last test builds LoadingScreenHandler objects
 * directly and steps the engine itself to sample many tips.
 */
using System.Collections.Generic;
using System.Linq;
using EldaDor;
using EldaDor.UI;
using UnityEngine;
using Xunit;

public class TrackSelectionTests
{
	/// <summary>Starts the game, picks a mode on the main menu and opens the track selection (tutorial offer answered no).</summary>
	static List<string> Open(string mode = "FREESTYLE", bool lite = false, long exp = 0, bool answer = true)
	{
		Play.Start(lite);
		Play.Do("type snowy", "tap BTN_OK", "tap " + mode);
		// The EXP is set after the menu and before level_selection loads, so the points label read
		// on load shows it; 1234 becomes "1,234 EXP".
		Play.Profile.profileEXP = exp;
		List<string> lines = Play.Do("load level_selection", "screen");
		// Without the BTN_NO answer the tutorial offer stays open;
		// TheTutorialIsOfferedOncePerProfile relies on that.
		if (answer)
			lines.AddRange(Play.Do("tap BTN_NO"));
		return lines;
	}

	[Fact]
	public void OpeningShowsTheModesCurrentCourseAndTheCourseJustUnlockedOnce()
	{
		List<string> lines = Open("HALFPIPE", exp: 1234);
		Assert.Contains("NAME: Name: SNOWY", lines);
		Assert.Contains("PTS: 1,234 EXP", lines);
		Assert.Contains("[Halfpipe1]", lines);
		Assert.Contains("TITLE_TEXT: America 1", lines);
		Assert.Contains("COMPLETED_TEXT: 0/5", lines);
		Assert.Contains("[BTN_CONTINUE]", lines);

		// A flagged new track makes the next load open on that course, and the load clears the
		// flag so the jump happens once.
		SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.SESSION_HAS_NEW_TRACK = true;
		SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.NEW_UNLOCKED_TRACK = "Halfpipe2";
		Assert.Contains("[Halfpipe2]", Play.Do("load level_selection", "screen"));
		Assert.False(SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.SESSION_HAS_NEW_TRACK);
		Assert.DoesNotContain(Play.Lines, l => l.Contains("exception"));
	}

	[Fact]
	public void TheTutorialIsOfferedOncePerProfile()
	{
		List<string> lines = Open(answer: false);
		Assert.Contains(lines, l => l.StartsWith("popup: Tutorial |") && l.EndsWith("BTN_YES BTN_NO"));
		List<string> yes = Play.Do("tap BTN_YES");
		Assert.Contains("analytics: TrackSelection_GoToTutorial {TrackSelectionGoToTutorial=Yes}", yes);
		Assert.Contains(yes, l => l.StartsWith("scene: tutorial"));
		Assert.Equal(eSnowboardGameMode.Tutorial, SnowboardConst.GAME_MODE);

		// Restarting with the saved Play.Data keeps the profile that already saw the offer, so its
		// absence here shows it is asked once per profile.
		Play.Start(data: Play.Data);
		Play.Do("cancel", "tap BTN_OK", "tap FREESTYLE");
		Assert.DoesNotContain(Play.Do("load level_selection"), l => l.StartsWith("popup: Tutorial"));
	}

	[Fact]
	public void ArrowsSwipesAndGamepadCycleTheCoursesWithWrap()
	{
		Open("BIGAIR");
		// Left from the first course wraps to the last, BigAir6, which is locked and so shows
		// purchase, lock pad and cost in place of continue.
		Play.Do("tap BTN_LEFT_ARROW");
		Assert.Equal("BigAir6", Play.Profile.GetCurrentTrack());
		List<string> screen = Play.Do("screen");
		Assert.Contains("[BTN_PURCHASE]", screen);
		Assert.Contains("[LOCK_PAD]", screen);
		Assert.Contains("COST_TEXT: Cost: 12,500 EXP", screen);
		Assert.DoesNotContain("[BTN_CONTINUE]", screen);
		Play.Do("tap BTN_RIGHT_ARROW");
		Assert.Equal("BigAir1", Play.Profile.GetCurrentTrack());
		Play.Do("swipe right");
		Assert.Equal("BigAir2", Play.Profile.GetCurrentTrack());
		// Swipe right goes forward and swipe left back, so from BigAir2 two left swipes pass
		// BigAir1 and wrap to BigAir6.
		Play.Do("swipe left", "swipe left");
		Assert.Equal("BigAir6", Play.Profile.GetCurrentTrack());
		// The right tap wraps BigAir6 back to BigAir1; with the gamepad on, up and then two OKs
		// move two courses forward, ending on BigAir3.
		Play.Do("tap BTN_RIGHT_ARROW", "pad on", "key up", "key ok", "key ok");
		Assert.Equal("BigAir3", Play.Profile.GetCurrentTrack());

		// Lite: only the Lite courses, in LiteOrder.
		Open("BIGAIR", lite: true);
		// In Lite the two right taps run BigAir2 then BigAir1.
		Play.Do("tap BTN_RIGHT_ARROW");
		Assert.Equal("BigAir2", Play.Profile.GetCurrentTrack());
		Play.Do("tap BTN_RIGHT_ARROW");
		Assert.Equal("BigAir1", Play.Profile.GetCurrentTrack());
	}

	[Fact]
	public void ContinueStartsTheCourseAndALockedOneShowsTheLockPopup()
	{
		Open();
		List<string> lines = Play.Do("tap BTN_CONTINUE");
		// The course is reported as mode and course title joined by an underscore, here Freestyle
		// and America 1.
		Assert.Contains("analytics: Tracks_FavouriteTrack {FavouriteTrack=Freestyle_America1}", lines);
		Assert.Contains("scene: Level1 (not in this project)", lines);
		Assert.Contains("scene: session_results", Play.Do("finish 1200"));

		// Gamepad focus on continue, then a swipe to a locked course: OK shows the lock popup.
		Open();
		// With the gamepad on, the swipe lands on a locked course, so OK must show the lock popup
		// and load no scene.
		Play.Do("pad on", "swipe right");
		List<string> locked = Play.Do("key ok");
		Assert.Contains(locked, l => l.StartsWith("popup: ") && l.Contains(Language.Get(EN_LANG.LOCKED_INFO)));
		Assert.DoesNotContain(locked, l => l.StartsWith("scene:"));

		// Lite: a run ends on the upgrade screen.
		Open(lite: true);
		Play.Do("tap BTN_CONTINUE");
		Assert.Contains("scene: upgrade (not in this project)", Play.Do("finish 500"));
	}

	[Fact]
	public void PurchaseWithEnoughEXPUnlocksTheCourseAndOtherwiseOffersTheShop()
	{
		// America 2, the next Freestyle course, costs 5,000, so 6,000 EXP leaves 1,000 after the
		// speed pass is confirmed.
		Open(exp: 6000);
		Play.Do("tap BTN_RIGHT_ARROW");
		Assert.Contains(Play.Do("tap BTN_PURCHASE"), l => l.StartsWith("popup: " + Language.Get("text_speed_pass") + " |"));
		List<string> yes = Play.Do("tap BTN_YES", "screen");
		Assert.Equal(1000, Play.Profile.profileEXP);
		Assert.Contains("EXP: -5,000 EXP", yes);
		Assert.Contains("analytics: TrackSelection_TrackPurchased {TrackSelectionTrackPurchased=Freestyle_America2}", yes);
		Assert.Contains("[BTN_CONTINUE]", yes);
		// The points label counts down to the new total over time, so it reads 1,000 only after a
		// one second wait.
		Assert.Contains("PTS: 1,000 EXP", Play.Do("wait 1", "screen"));

		// Exactly the price: bought; the "purchased" kind asks with its own text.
		Open(exp: 15000);
		// Six left taps from the first Freestyle course wrap round to Level4, whose 15,000 price
		// equals the EXP held, leaving 0 once bought.
		Play.Do("tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW");
		Assert.Equal("Level4", Play.Profile.GetCurrentTrack());
		Assert.Contains(Play.Do("tap BTN_PURCHASE"), l => l.StartsWith("popup: " + Language.Get("popup_confirm_title") + " |"));
		Play.Do("tap BTN_YES");
		Assert.Equal(0, Play.Profile.profileEXP);
		Assert.True(Play.Profile.GetCurrentLevelDefinition().IsUnlocked(Play.Profile));

		// One short, asked once by a double tap on the lock pad (its second touch lasts a few frames): the shop prompt;
		// yes goes to the shop with the course remembered.
		Open(exp: 4999);
		Play.Do("tap BTN_RIGHT_ARROW");
		Assert.DoesNotContain(Play.Do("doubletap BTN_HIGH_SCORE"), l => l.StartsWith("popup:"));
		Assert.Single(Play.Do("doubletap LOCK_PAD"), l => l.StartsWith("popup: " + Language.Get("popup_purchase_money_title") + " |"));
		Assert.Contains("scene: skate_shop", Play.Do("tap BTN_YES"));
		Assert.Equal(4999, Play.Profile.profileEXP);
		// The course id is kept so the selection can return to it from the shop, and no EXP is
		// spent.
		Assert.Equal("Level2", SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.lastTrackID);
	}

	[Fact]
	public void PurchaseThatCompletesAnAchievementShowsItsPopupAndRollsItsEXPIn()
	{
		Open(exp: 20000);
		// With these courses already bought, buying Level2 completes an achievement, which adds
		// its own EXP on top.
		Play.Profile.purchasedLevels.AddRange(new[] { "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "BigAir2" });
		Play.Do("tap BTN_RIGHT_ARROW", "tap BTN_PURCHASE");
		List<string> yes = Play.Do("tap BTN_YES");
		// The failure message lists the non-button lines to show which popups appeared instead.
		Assert.True(yes.Any(l => l.StartsWith("popup: " + Language.Get("achievement_unlocked_title"))), string.Join("|", yes.Where(l => !l.StartsWith("["))));
		List<string> ok = Play.Do("wait 2", "tap BTN_OK", "screen");
		// 20,000 minus the 5,000 price plus the 2,500 reward gives 17,500, which the label reaches
		// after a longer wait.
		Assert.Equal(20000 - 5000 + 2500, Play.Profile.profileEXP);
		Assert.Contains("EXP: +2,500 EXP", ok);
		Assert.Contains("PTS: 17,500 EXP", Play.Do("wait 6", "screen"));
	}

	[Fact]
	public void ObjectivesPanelShowsFiveRowsAndClosesByCloseByPanelAndByBack()
	{
		Open();
		List<string> panel = Play.Do("tap BTN_VIEW_LIST", "screen");
		// Each of the five objective rows shows an unset mark, and the panel is closed by the
		// close button, the big panel and the back key in turn.
		Assert.Equal(5, panel.Count(l => l == "MARK [OFF]"));
		Assert.Contains("TITLE_TEXT: Objectives", panel);
		Assert.DoesNotContain("MARK [OFF]", Play.Do("tap BTN_CLOSE", "screen"));
		Play.Do("tap BTN_OBJECTIVE_INFO");
		Assert.DoesNotContain("MARK [OFF]", Play.Do("tap ACHIEVEMENT_INFO/PANEL_BIG", "screen"));
		Play.Do("tap BTN_VIEW_LIST");
		List<string> back = Play.Do("key back", "screen");
		Assert.DoesNotContain("MARK [OFF]", back);
		Assert.Contains("scene: level_selection", back);
	}

	[Fact]
	public void OtherButtonsLeadToTheirScreens()
	{
		Open();
		Assert.Contains("scene: leaderboard", Play.Do("tap BTN_HIGH_SCORE"));
		// The leaderboard records that it was opened from level_selection and shows no continue
		// button.
		Assert.Equal("level_selection", SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.KEY_LEADERBOARD_LOADER);
		Assert.False(SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.LeaderboardHasContinueBtn);
		Play.Do("load level_selection");
		Assert.Contains("game network: show leaderboard LEADERBOARD_LEVEL1", Play.Do("tap BTN_GAME_CENTER"));
		Assert.Contains("scene: skate_shop", Play.Do("tap BTN_BUY_PTS"));
		// Going to the shop keeps the current selection so it can be restored on return.
		Assert.True(SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.HasSelection);
		Play.Do("tap BTN_OK", "load level_selection");
		Assert.Contains(Play.Do("tap BTN_BACK"), l => l.StartsWith("scene: character_room"));
	}

	[Fact]
	public void LoadingScreenCyclesLayoutsNamesTheCourseAndGoesWhenTheGameStarts()
	{
		Open("HALFPIPE");
		// From index 6 the next loading screen wraps to layout 0.
		Play.Profile.SetLastLoadingScreenIndex(6);
		Play.Profile.purchasedLevels.Add("Halfpipe2");
		List<string> lines = Play.Do("tap BTN_RIGHT_ARROW", "tap BTN_CONTINUE");
		Assert.Equal(0, Play.Profile.GetLastLoadingScreenIndex());
		Assert.Contains("LEVELNAME_TEXT: Europe 1", lines);
		Assert.Contains("GAMEMODE_TEXT: Halfpipe", lines);
		Assert.Contains(lines, l => l.StartsWith("TIPS: "));
		Assert.DoesNotContain(lines, l => l.StartsWith("LOADING_REG"));
		Assert.Contains("scene: Halfpipe2 (not in this project)", lines);
		// The loading screen object is gone once the course scene loads.
		Assert.Null(Play.Find<LoadingScreenHandler>());
	}

	[Fact]
	public void TipsComeOnceARoundAndLeaveOutTip21AndOnGoogleTVTip7()
	{
		Play.Start(device: "googletv");
		Play.Do("cancel");
		((List<int>)typeof(LoadingScreenHandler).GetField("tipPool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
		List<string> shown = new List<string>();
		// Forty loads cover two rounds: the first twenty tips are all different and the second
		// twenty repeat the same set.
		for (int i = 0; i < 40; i++)
		{
			GameObject go = new GameObject("LOADING");
			go.AddComponent<LoadingScreenHandler>();
			// One engine step lets the new handler fill its TIPS text before it is read and the
			// object destroyed.
			EngineHost.Step();
			shown.Add(Utils.FindChildByName(go, "TIPS").GetComponent<SpriteText>().Text);
			UnityEngine.Object.Destroy(go);
			EngineHost.Step();
		}
		Assert.Equal(20, shown.Take(20).Distinct().Count());
		Assert.Equal(shown.Take(20).OrderBy(t => t), shown.Skip(20).OrderBy(t => t));
		// Tip 21 is never shown, and on the googletv device tip 7 is left out too; shown tips are
		// upper case.
		Assert.DoesNotContain(Language.Get(EN_LANG.TIPS_STRING[21]).ToUpper(), shown);
		Assert.DoesNotContain(Language.Get(EN_LANG.TIPS_STRING[7]).ToUpper(), shown);
	}
}
