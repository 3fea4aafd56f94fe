/*
 * Tests the session results screen by scripting Play with host commands and checking the printed
 * lines, the popups and the saved profile. Ride starts a game, names the rider or cancels the name
 * box, picks freestyle, goes to course selection, continues and finishes the run with the given
 * result fields; each test then taps through popups, waits out the score roll and checks what
 * changed. Some tests pass Play.Data back to Ride so the profile carries over from the earlier
 * run. Static flags such as the game mode and the Twitter sign-in are set inside try blocks and
 * put back in finally blocks, so later tests are not affected.
 */
using System.Collections.Generic;
using System.Linq;
using EldaDor;
using EldaDor.UI;
using Xunit;

public class SessionResultTests
{
	/// <summary>Starts the game (a rider named SNOWY, or none), rides the chosen course and finishes it with these results.</summary>
	static List<string> Ride(string results, string data = null, bool named = true, string device = "phone")
	{
		Play.Start(false, device, data);
		// Every command also runs a second of frames, so each step has settled before the next.
		Play.Do(named ? "type SNOWY" : "cancel", "tap BTN_OK", "tap FREESTYLE", "load level_selection", "tap BTN_NO", "tap BTN_CONTINUE");
		// Only the lines from finishing are returned, so callers see the popups the results screen
		// opens first.
		return Play.Do("finish " + results);
	}

	/// <summary>
	/// Keeps the lines Host prints for a newly opened popup.
	/// </summary>
	static string[] Popups(IEnumerable<string> lines)
	{
		return lines.Where(l => l.StartsWith("popup: ")).ToArray();
	}

	[Fact]
	public void TheScreenShowsTheRunAndAMatch()
	{
		// The expected lines fix the formatting: 5000 shows as 5,000, an air of 0.96 as 1.0 with
		// the singular unit, and a slide of 30 as 15.0 meters.
		Ride("5000 hasCompletedTrack=true bestCombo=1200 longestAir=0.96 longestGrab=2.5 longestSlide=30 numberOfTricks=10 tricksBailed=2 tricksLanded=8");
		string[] screen = Play.Do("screen").ToArray();
		foreach (string line in new[] { "NAME: Name: SNOWY", "TEXT_CAREER_TOTAL: 0", "TEXT_GAIN: +600", "TEXT_TOTAL_SCORE: 5,000", "TEXT_BEST_COMBO: 1,200",
			"TEXT_LONG_AIR: 1.0", "TEXT_LONG_AIR_EXT: second", "TEXT_LONG_GRAB: 2.5", "TEXT_LONG_GRAB_EXT: seconds",
			"TEXT_LONG_SLIDE: 15.0", "TEXT_LONG_SLIDE_EXT: meters", "TEXT_NUM_TRICKS: 10", "TEXT_TRICKS_BAILED: 2", "TEXT_TRICKS_LANDED: 8" })
			Assert.Contains(line, screen);
		// A single-player run shows no outcome text.
		Assert.DoesNotContain(screen, l => l.StartsWith("RESULT_TEXT"));

		// An unfinished run gains nothing; a match shows its outcome and the opponent.
		foreach (var match in new[] { new[] { "7000", "You lost" }, new[] { "3000", "You win!" }, new[] { "5000", "It's a draw" } })
		{
			try
			{
				Ride("5000 opponent=BOB opponent_score=" + match[0]);
				// Forces match mode and reloads the scene so the screen is drawn as a match; the
				// finally block puts freestyle back even when a step throws.
				SnowboardConst.GAME_MODE = eSnowboardGameMode.Multiplayer;
				Play.Do("load session_results");
				screen = Play.Do("screen").ToArray();
			}
			finally
			{
				SnowboardConst.GAME_MODE = eSnowboardGameMode.Freestyle;
			}
			// Against 5000 of ours, 7000 loses, 3000 wins and 5000 draws.
			Assert.Contains("RESULT_TEXT: " + match[1], screen);
			Assert.Contains("TEXT_OPPONENT_NAME_LABEL: BOB:", screen);
			Assert.Contains("TEXT_GAIN: 0", screen);
			Assert.Contains(screen, l => l.StartsWith("TEXT_OPPONENT_NAME: ") && l.Contains(int.Parse(match[0]).ToString("N0")));
		}
		// No tap anywhere in the test logged an exception.
		Assert.DoesNotContain(Play.Lines, l => l.Contains("exception"));
	}

	[Fact]
	public void TheRunIsAppliedOnceAndSavedAfterTheTip()
	{
		// The tip comes first, and the run is held back until it is closed.
		string[] popups = Popups(Ride("5000 hasCompletedTrack=true isMatchComplete=true"));
		Assert.StartsWith("popup: Tip", popups[0]);
		Assert.Equal(0, Play.Profile.GetCareerPoints());
		Play.Do("tap BTN_OK");
		Assert.Equal(5000, Play.Profile.GetCareerPoints());
		Assert.Equal(1, Play.Profile.CompletedFreestyleSessions);
		Assert.Equal(0, Play.Profile.CompletedMultiplayerSessions);
		Assert.True(Play.Profile.GetHasShownSessionInfo());

		// Saved: the next start has it; the tip is not shown again.
		Play.Start(data: Play.Data);
		Assert.Equal(5000, Play.Profile.GetCareerPoints());
		Assert.DoesNotContain(Popups(Ride("3000 hasCompletedTrack=true", Play.Data)), p => p.StartsWith("popup: Tip"));
		Assert.Equal(8000, Play.Profile.GetCareerPoints());

		// Google TV: no tip, the run is applied at once.
		string[] tv = Popups(Ride("4000 hasCompletedTrack=true", null, true, "googletv"));
		Assert.DoesNotContain(tv, p => p.StartsWith("popup: Tip"));
		Assert.Equal(4000, Play.Profile.GetCareerPoints());
	}

	[Fact]
	public void ThePopupsComeInOrderThenTheQuestionOrTheNameBox()
	{
		Ride("5000 hasCompletedTrack=true");
		// After the tip the last popup asks about the leaderboards; NO declines, the wait lets the
		// roll end, and EXIT leaves.
		Assert.StartsWith("popup: Leaderboards", Popups(Play.Do("tap BTN_OK")).Last());
		Play.Do("tap BTN_NO", "wait 8", "tap BTN_EXIT");

		// With the saved best of 5000, 8000 is a new high score; the four OK taps walk through
		// four popups in a fixed order.
		List<string> lines = Ride("8000 hasCompletedTrack=true isMatchComplete=true unlockedObjectives=Level1_1,Level1_2,Level1_3,Level1_4", Play.Data);
		lines.AddRange(Play.Do("tap BTN_OK", "tap BTN_OK", "tap BTN_OK", "tap BTN_OK"));
		string[] popups = Popups(lines);
		Assert.Equal(4, popups.Length);
		Assert.Contains("New high score!", popups[0]);
		// Four objective tiers: 250 + 500 + 750 + 1,000 = 2,500.
		Assert.Contains("4 objectives and earned 2,500 EXP", popups[1]);
		Assert.Contains("new course", popups[2]);
		Assert.StartsWith("popup: Achievement unlocked!", popups[3]);
		Assert.Equal(8000, Play.Profile.GetLevelProgress("Level1").highScore);
		Assert.Equal("Level2", SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.NEW_UNLOCKED_TRACK);

		// Auto-submit on with no valid name: the warning, then the name box.
		Ride("5000 hasCompletedTrack=true", null, false);
		Play.Profile.SetHasShownSessionInfo(true);
		Play.Profile.SetAutoSubmitScore(ToggleValue.ON);
		Play.Do("load session_results");
		Assert.Contains("can't be used", Popups(Play.Lines).Last());
		Assert.StartsWith("popup: Rider name", Popups(Play.Do("tap BTN_OK")).Last());
		Play.Do("type ICE");
		Assert.Equal("ICE", Play.Profile.GetPlayerName());
	}

	[Fact]
	public void TheRollEndsOnTheNewTotalAndTheScoreIsSubmitted()
	{
		// Closing the tip and answering YES submits the run to the server's URL.
		Play.WithScoreServer(url =>
		{
			Ride("12000 hasCompletedTrack=true bestCombo=900");
			Play.Do("tap BTN_OK");
			string[] lines = Play.Do("tap BTN_YES").ToArray();
			Assert.Contains("game network: report 12000 to LEADERBOARD_LEVEL1", lines);
			Assert.Contains("game network: report 900 to LEADERBOARD_COMBO_ID", lines);
			Assert.Contains("game network: report 12000 to LEADERBOARD_CAREER_ID", lines);
			// Two seconds let the roll end on the new total.
			Assert.Contains("TEXT_CAREER_TOTAL: 12,000", Play.Do("wait 2", "screen"));
			Assert.Equal(12000L, ((RecordTemplate)SnowboardLocalLeaderboard.GetLocalScore("Level1")[0]).score);
			Assert.Equal(900L, ((RecordTemplate)SnowboardLocalLeaderboard.GetLocalCombo()[0]).score);
			Assert.Equal(12000L, ((RecordTemplate)SnowboardLocalLeaderboard.GetLocalCareer()[0]).score);
			// The server holds the name and the score as quoted strings.
			string board = new System.Net.Http.HttpClient().GetStringAsync(url + "leaderboard?action=get&board=freestyle_america1").Result;
			Assert.Contains("\"SNOWY\"", board);
			Assert.Contains("\"12000\"", board);
		});
	}

	[Fact]
	public void TheExpGainIsAddedShownAndMultiplied()
	{
		// level gain 1,300 + objective tiers 250 + 500 + first-run achievement 250
		Ride("12000 hasCompletedTrack=true isMatchComplete=true unlockedObjectives=Level1_1,Level1_2");
		// Closes the tip, objective and achievement popups and declines the leaderboards; the gain
		// is shown first and the total only after five more seconds.
		Play.Do("tap BTN_OK", "tap BTN_OK", "tap BTN_OK", "tap BTN_NO", "wait 2");
		Assert.Equal(2300, Play.Profile.profileEXP);
		Assert.Contains("EXP: +2,300 EXP", Play.Do("screen"));
		Assert.Contains("PTS: 2,300 EXP", Play.Do("wait 5", "screen"));

		foreach (int times in new[] { 2, 4 })
		{
			Ride("12000 hasCompletedTrack=true");
			Play.Profile.IsDoubleEXP = times == 2;
			Play.Profile.IsQuadEXP = times == 4;
			// The multiplier is set before the reload, so the level gain of 1,300 becomes 2,600 or
			// 5,200.
			Play.Do("load session_results", "tap BTN_OK", "tap BTN_NO", "wait 3");
			Assert.Equal(1300 * times, Play.Profile.profileEXP);
		}

		// A completed private match doubles the level gain.
		Ride("12000 hasCompletedTrack=true opponent=BOB isPrivateMatch=true");
		Play.Do("tap BTN_OK", "tap BTN_NO", "wait 3");
		Assert.Equal(2600, Play.Profile.profileEXP);
	}

	[Fact]
	public void APressEndsTheRollAndTheButtonsLeaveWithoutASecondAward()
	{
		Ride("12000 hasCompletedTrack=true");
		// BTN_BUY_PTS during the roll only ends it: the scene stays and the total is already
		// final.
		Play.Do("tap BTN_OK", "tap BTN_NO", "tap BTN_BUY_PTS");
		Assert.Equal("session_results", UnityEngine.Application.loadedLevelName);
		Assert.Contains("TEXT_CAREER_TOTAL: 12,000", Play.Do("screen"));
		// Waiting out the roll afterwards does not add the EXP again.
		Play.Do("wait 8");
		Assert.Equal(1300, Play.Profile.profileEXP);

		string[][] exits = { new[] { "BTN_EXIT", "main_menu" }, new[] { "BTN_CHAR", "character_room" }, new[] { "BTN_BOARD", "character_room" },
			new[] { "BTN_LB", "leaderboard" }, new[] { "BTN_CONTINUE", "level_selection" }, new[] { "BTN_BUY_PTS", "skate_shop" } };
		foreach (string[] exit in exits)
		{
			// Reset before each tap, so only BTN_BOARD can be seen to set it.
			CharacterRoomHandler.IsBoardStateForced = false;
			Play.Do("tap " + exit[0]);
			Assert.Equal(exit[1], UnityEngine.Application.loadedLevelName);
			Assert.Equal(exit[0] == "BTN_BOARD", CharacterRoomHandler.IsBoardStateForced);
			if (exit[0] == "BTN_LB")
				Assert.Equal("session_results", SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.KEY_LEADERBOARD_LOADER);
			// Back to the same results: nothing is awarded again.
			Assert.Empty(Popups(Play.Do("load session_results", "wait 5")));
			Assert.Equal(1300, Play.Profile.profileEXP);
			Assert.Equal(12000, Play.Profile.GetCareerPoints());
		}
	}

	[Fact]
	public void WithTheWholeGameDoneTheFirstExitGoesThroughCongrats()
	{
		// Every course, board, rider, outfit and objective: the profile is at 100 %.
		Play.Start(false);
		// The cheats plus every course's achievements bring the profile to 100 %.
		Play.Do("type SNOWY", "tap BTN_OK", "cheat UnlockAllTracks", "cheat UnlockAllBoards", "cheat UnlockAllCharacters", "cheat UnlockAllOutfits");
		foreach (SnowboardLevelDefinition level in SnowboardGameDatabase.Instance.LevelDefinitions)
			Play.Profile.UnlockedAchievements.AddRange(level.LevelAchievements.Select(go => go.name));
		Play.Do("tap FREESTYLE", "load level_selection");
		// Keeps tapping OK as long as achievement popups keep opening.
		while (Play.Do("tap BTN_OK").Any(l => l.StartsWith("popup: Achievement"))) { }
		Play.Do("tap BTN_CONTINUE", "finish 5000 hasCompletedTrack=true");
		while (Play.Do("tap BTN_OK").Any(l => l.StartsWith("popup: Achievement"))) { }
		// The leaderboard exit first goes to congrats, with the leaderboard as the scene that
		// follows.
		Play.Do("tap BTN_NO", "wait 8", "tap BTN_LB");
		Assert.Equal("congrats", UnityEngine.Application.loadedLevelName);
		Assert.Equal("leaderboard", SnowboardMenuHelper.Instance.CongratsHandlerHelper.NEXT_SCENE);
		// Only once.
		Play.Do("load session_results", "wait 5", "tap BTN_LB");
		Assert.Equal("leaderboard", UnityEngine.Application.loadedLevelName);
	}

	[Fact]
	public void SharingByMailAndTwitter()
	{
		Ride("12000 hasCompletedTrack=true isMatchComplete=true");
		Play.Do("tap BTN_OK", "tap BTN_OK", "tap BTN_NO", "wait 8");
		// The mail names the rider, the score and the course.
		Assert.Contains(Play.Do("tap BTN_MAIL"), l => l.StartsWith("mail: ") && l.Contains("SNOWY scored 12,000 points on America 1"));
		Play.Do("tap BTN_OK");
		Assert.Contains("twitter: login: not signed in", Play.Do("tap BTN_TWITTER"));
		// With the network off both buttons give the same popup.
		Assert.All(Popups(Play.Do("net off", "tap BTN_TWITTER", "tap BTN_MAIL")), p => Assert.Contains("No internet connection", p));
		Play.Do("tap BTN_OK", "net on");
		long exp = Play.Profile.profileEXP;
		try
		{
			RRPlugin.RRTwitter.TestSignedIn = true;
			// The first post earns 1000 EXP once and marks the profile as having posted.
			Assert.Contains("You earned 1000 EXP", Popups(Play.Do("tap BTN_TWITTER")).Single());
			Assert.Equal(exp + 1000, Play.Profile.profileEXP);
			Assert.True(Play.Profile.HasTwitterPosted);
			Play.Do("tap BTN_OK");
			// A second post opens a popup without EXP and adds nothing.
			Assert.DoesNotContain("EXP", Popups(Play.Do("tap BTN_TWITTER")).Single());
			Assert.Equal(exp + 1000, Play.Profile.profileEXP);
		}
		finally
		{
			RRPlugin.RRTwitter.TestSignedIn = false;
		}
	}

	[Fact]
	public void TheGamepadMovesAndBackLeavesOnlyWithoutAPopup()
	{
		Ride("5000 hasCompletedTrack=true");
		// With the tip open, back does not leave the scene.
		Play.Do("pad on", "key back");
		Assert.Equal("session_results", UnityEngine.Application.loadedLevelName);
		Play.Do("key right", "key ok", "wait 8");
		Assert.Equal("session_results", UnityEngine.Application.loadedLevelName);
		SessionResultHandler handler = Play.Find<SessionResultHandler>();
		// After right and ok the scene is unchanged and the selection rests on BTN_CONTINUE.
		Assert.Equal("BTN_CONTINUE", handler.currentNav.owner.name);
		Play.Do("key left");
		Assert.Equal("BTN_BUY_PTS", handler.currentNav.owner.name);
		// Left moved the selection to BTN_BUY_PTS, so ok opens the skate shop.
		Play.Do("key ok");
		Assert.Equal("skate_shop", UnityEngine.Application.loadedLevelName);
	}

	[Fact]
	public void TheRulesBeneath()
	{
		// Two objectives earned before, two now: tiers 3 and 4; three in all: no new course; an equal score: no high score.
		Ride("5000 hasCompletedTrack=true unlockedObjectives=Level1_1,Level1_2");
		// Closes the tip and the objectives popup, declines the leaderboards and leaves.
		Play.Do("tap BTN_OK", "tap BTN_OK", "tap BTN_NO", "wait 8", "tap BTN_EXIT");
		List<string> lines = Ride("5000 hasCompletedTrack=true unlockedObjectives=Level1_3", Play.Data);
		lines.AddRange(Play.Do("tap BTN_OK"));
		string[] popups = Popups(lines);
		// One new objective is the third tier, 750; 5000 equals the saved best, so no high-score
		// popup.
		Assert.Contains("earned 750 EXP", popups.Single());

		// Bought already: no new course even with four; a higher score raises the popup.
		Play.Start(data: Play.Data);
		Play.Profile.AddNewLevelPurchase("Level2");
		// The purchase is saved with the key stored in PlayerPrefs, so the next ride loads it.
		Play.Profile.Save(UnityEngine.PlayerPrefs.GetString(SnowboardConst.encryptKey));
		// 6000 beats the saved 5000, and the fourth objective earns its tier of 1,000.
		popups = Popups(Ride("6000 hasCompletedTrack=true unlockedObjectives=Level1_4", Play.Data).Concat(Play.Do("tap BTN_OK", "tap BTN_OK")));
		Assert.Contains("New high score!", popups[0]);
		Assert.DoesNotContain(popups, p => p.Contains("new course"));
		Assert.Contains("earned 1,000 EXP", popups[1]);
		Assert.Null(SnowboardMenuHelper.Instance.TrackSelectionHandlerHelper.NEW_UNLOCKED_TRACK);
	}
}
