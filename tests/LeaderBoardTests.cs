/*
 * These tests drive the leaderboard scene through the Play host with text commands such as "tap",
 * "key", "wait" and "screen", then check the screen dump that the host returns as lines. The
 * helpers start a game with a typed rider name, cut the title and the rows out of a dump, and post
 * rival runs to a score server. Together the tests cover which board opens for each caller, how
 * local runs are saved and ordered, online rows and rank, answers that arrive late, parsing of the
 * server's reply, navigation and wrap-around, the mode toggles, the exit buttons and the fake-data
 * cheat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using EldaDor;
using EldaDor.UI;
using Xunit;

public class LeaderBoardTests
{
	/// <summary>Another rider's device posts a run (course, combo and career) to the score server.</summary>
	static void Post(string url, string device, string name, string board, long score)
	{
		// The fields are joined without escaping, so names and boards must be plain letters and
		// digits; combo is score / 10 and career is the score itself, so 20000 posts combo=2000
		// and career=20000.
		string data = "action=post&board=" + board + "&name=" + name + "&device=" + device + "&score=" + score + "&combo=" + score / 10 + "&career=" + score + "&char_name=char_name_mia&date=1/2/2026";
		// Result blocks until the server has answered, so the post is handled before the game asks
		// for the board.
		new System.Net.Http.HttpClient().PostAsync(url + "leaderboard", new System.Net.Http.StringContent(data, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.Dispose();
	}

	/// <summary>
	/// Every game starts fresh, and "SNOWY" is typed into the first-launch name box and confirmed
	/// before the caller's commands run.
	/// </summary>
	static void Start(params string[] then)
	{
		Play.Start();
		Play.Do("type SNOWY", "tap BTN_OK");
		Play.Do(then);
	}

	static string[] Screen()
	{
		return Play.Do("screen").ToArray();
	}

	static string Title(string[] screen)
	{
		// Single requires exactly one title line; 18 is the length of the "TEXT_LEVEL_TITLE: "
		// prefix.
		return screen.Single(l => l.StartsWith("TEXT_LEVEL_TITLE: ")).Substring(18);
	}

	/// <summary>The shown rows as "place name score rider date" (rider empty on the career board).</summary>
	static List<string> Rows(string[] screen)
	{
		List<string> rows = new List<string>();
		for (int i = 0; i < screen.Length; i++)
		{
			// A row begins at each "1_PLACE: " line (9 characters are stripped); its cells are the
			// lines up to the next place line or the first toggle line.
			if (!screen[i].StartsWith("1_PLACE: "))
				continue;
			string[] cells = screen.Skip(i + 1).TakeWhile(l => !l.StartsWith("1_PLACE: ") && !l.StartsWith("TOGGLE_")).ToArray();
			// A missing cell reads as empty, so a career row comes out as "1 SNOWY 12,345  date",
			// with two spaces.
			Func<string, string> cell = k => (cells.FirstOrDefault(l => l.StartsWith(k + ": ")) ?? (k + ": ")).Substring(k.Length + 2);
			// The two score parts are joined as they stand; for example, "3_HIGH_SCORE: 20,000"
			// with no shift line gives "20,000".
			string score = cell("3_HIGH_SCORE") + cell("3_HIGH_SCORE_SHIFT");
			rows.Add(screen[i].Substring(9) + " " + cell("2_NAME") + " " + score + " " + cell("5_CHAR_NAME") + " " + cell("4_DATE"));
		}
		return rows;
	}

	[Fact]
	public void OpeningPicksTheBoardByTheSceneItCameFrom()
	{
		Start("tap HIGH_SCORE");
		string[] screen = Screen();
		Assert.Contains("scene: leaderboard", screen);
		Assert.Equal("Career total", Title(screen));
		Assert.Contains("NAME: Name: SNOWY", screen);
		Assert.Contains("PTS: 0 EXP", screen);
		Assert.Contains("TYPE_TITLE_TEXT: Local", screen);
		Assert.Contains("TOGGLE_LOCAL [ON]", screen);

		// From another scene the board viewed last opens; from the main menu career again.
		Play.Do("tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW", "tap BTN_BUY_PTS", "tap BTN_OK", "tap BTN_BACK");
		Assert.Equal("Freestyle - America 2", Title(Screen()));
		Assert.Contains("scene: main_menu", Play.Do("tap BTN_BACK"));
		// The wait lets the main menu's intro input lock pass, because a tap made during the lock
		// is ignored.
		Play.Do("wait 2", "tap HIGH_SCORE");
		Assert.Equal("Career total", Title(Screen()));

		// From track selection, the course chosen there.
		Play.Do("tap BTN_BACK", "tap FREESTYLE", "load level_selection", "tap BTN_NO", "tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW", "tap BTN_HIGH_SCORE");
		Assert.Equal("Freestyle - America 3", Title(Screen()));
		Assert.Contains("scene: level_selection", Play.Do("tap BTN_BACK"));
	}

	[Fact]
	public void LocalBoardsShowTheRunsSavedBySessionResults()
	{
		// The run is finished with score 12345 and best combo 500, and BTN_NO is answered where
		// the online test taps BTN_YES.
		Start("tap FREESTYLE", "load level_selection", "tap BTN_NO", "tap BTN_CONTINUE", "finish 12345 bestCombo=500 hasCompletedTrack=true", "tap BTN_OK", "wait 5", "tap BTN_NO", "wait 10");
		Assert.Contains("scene: leaderboard", Play.Do("tap BTN_LB"));
		string[] screen = Screen();
		string date = DateTime.Now.ToShortDateString();
		Assert.Equal("Freestyle - America 1", Title(screen));
		// One run fills three local boards: the course (12,345 with rider Kai), the career board
		// and best combo (500); the date is today's in the current culture's short format.
		Assert.Equal(new[] { "1 SNOWY 12,345 Kai " + date }, Rows(screen));
		Assert.Contains("TEXT_CHAR_NAME: Rider", screen);

		Play.Do("tap BTN_LEFT_ARROW");
		screen = Screen();
		Assert.Equal("Career total", Title(screen));
		Assert.Equal(new[] { "1 SNOWY 12,345  " + date }, Rows(screen));
		Assert.DoesNotContain("TEXT_CHAR_NAME: Rider", screen);

		Play.Do("tap BTN_LEFT_ARROW");
		Assert.Equal(new[] { "1 SNOWY 500 Kai " + date }, Rows(Screen()));
		// Three right arrows go from best combo through career and America 1 to America 2, which
		// has no runs; Back returns to the scene that opened the board.
		Play.Do("tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW");
		screen = Screen();
		Assert.Equal("Freestyle - America 2", Title(screen));
		Assert.Empty(Rows(screen));
		Assert.Contains("scene: session_results", Play.Do("tap BTN_BACK"));
	}

	[Fact]
	public void LocalBoardsKeepTheBestFifteenBestFirst()
	{
		Start();
		// Run i scores (i % 5 + 1) * 100, so R4, R9 and R14 get 500 and R5, R10 and R15 get 100;
		// with ZERO there are 18 runs for 15 places.
		for (int i = 1; i <= 17; i++)
			SnowboardLocalLeaderboard.SaveLocalScore("R" + i, "Level1", (i % 5 + 1) * 100, "char_name_mia");
		SnowboardLocalLeaderboard.SaveLocalScore("ZERO", "Level1", 0, "char_name_mia");
		SnowboardLocalLeaderboard.SaveLocalCareerScore("A", 300);
		SnowboardLocalLeaderboard.SaveLocalCareerScore("B", 200);
		// A second career save for A replaces its 300 with 100, even though 100 is lower, so only
		// B at 200 and then A remain.
		SnowboardLocalLeaderboard.SaveLocalCareerScore("A", 100);
		Play.Do("tap HIGH_SCORE");
		Assert.Equal(new[] { "B", "A" }, Rows(Screen()).Select(r => r.Split(' ')[1]));

		Play.Do("tap BTN_RIGHT_ARROW");
		List<string> rows = Rows(Screen());
		Assert.Equal(15, rows.Count);
		// Best first, an equal score keeps the earlier run ahead, the two lowest fall off.
		Assert.Equal(new[] { "R4", "R9", "R14", "R3", "R8", "R13", "R2", "R7", "R12", "R17", "R1", "R6", "R11", "R16", "R5" }, rows.Select(r => r.Split(' ')[1]));
		Assert.Equal("15 R5 100 Mia", string.Join(" ", rows[14].Split(' ').Take(4)));
	}

	[Fact]
	public void OnlineBoardsShowTheServersRowsAndRank()
	{
		// The rivals ANNA and BEN are posted before the run, and the leaderboard state is set to
		// ON so that the board opens online.
		Play.WithScoreServer(url =>
		{
			Post(url, "other1", "ANNA", "freestyle_america1", 20000);
			Post(url, "other2", "BEN", "freestyle_america1", 5000);
			Start("tap FREESTYLE", "load level_selection", "tap BTN_NO", "tap BTN_CONTINUE", "finish 9000 bestCombo=300 hasCompletedTrack=true", "tap BTN_OK", "wait 5", "tap BTN_YES", "wait 10");
			Play.Profile.SetLeaderboardState(ToggleValue.ON);
			Play.Do("tap BTN_LB");
			string[] screen = Screen();
			Assert.Contains("TYPE_TITLE_TEXT: Online", screen);
			Assert.Contains("TOGGLE_ONLINE [ON]", screen);
			Assert.Contains("TEXT_RANK: 2", screen);
			// The server's rows keep the dates that were posted, while SNOWY's own run shows
			// today's date and ranks 2 between 20,000 and 5,000.
			Assert.Equal(new[] { "1 ANNA 20,000 Mia 1/2/2026", "2 SNOWY 9,000 Kai " + DateTime.Now.ToShortDateString(), "3 BEN 5,000 Mia 1/2/2026" }, Rows(screen));

			Play.Do("tap BTN_LEFT_ARROW");
			Assert.Equal(new[] { "ANNA", "SNOWY", "BEN" }, Rows(Screen()).Select(r => r.Split(' ')[1]));

			// Offline: a warning and an empty board.
			List<string> lines = Play.Do("net off", "tap BTN_RIGHT_ARROW");
			Assert.Contains(lines, l => l.StartsWith("popup: Warning | No internet connection"));
			screen = Screen();
			Assert.Equal("Freestyle - America 1", Title(screen));
			Assert.Empty(Rows(screen));
			Assert.Contains("TEXT_RANK: 0", screen);
		});
	}

	[Fact]
	public void ALateAnswerIsDropped()
	{
		Play.WithScoreServer(url =>
		{
			Post(url, "other1", "ANNA", "freestyle_america1", 20000);
			Start();
			Play.Profile.SetLeaderboardState(ToggleValue.ON);
			Play.Do("tap HIGH_SCORE");
			Assert.Single(Rows(Screen()));

			// Two boards on in one frame: only the last one's answer fills the rows.
			LeaderBoardHandler handler = Play.Find<LeaderBoardHandler>();
			handler.SendMessage("OnNextStage");
			handler.SendMessage("OnNextStage");
			string[] screen = Play.Do("wait 1", "screen").ToArray();
			Assert.Equal("Freestyle - America 2", Title(screen));
			Assert.Empty(Rows(screen));

			// Leaving online mode before the answer comes: the answer is ignored.
			handler.SendMessage("OnPrevStage");
			handler.SendMessage("OnLocal");
			List<string> lines = Play.Do("wait 1", "screen");
			Assert.Contains(lines, l => l.StartsWith("log: warning: Job id is different! ignoring the response"));
			Assert.Contains("TYPE_TITLE_TEXT: Local", lines);
			Assert.Empty(Rows(lines.ToArray()));
		});
	}

	[Fact]
	public void TheServersAnswerIsParsedOrRejected()
	{
		int port = Play.FreePort();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		string answer = null;
		// The listener replies with whatever answer holds at each request, on any path; closing
		// the listener makes GetContext throw, which ends the loop.
		Thread thread = new Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					byte[] bytes = Encoding.UTF8.GetBytes(answer);
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			}
			catch (Exception) { }
		});
		// A background thread cannot keep the test process alive.
		thread.IsBackground = true;
		thread.Start();
		try
		{
			// This points the game at the local listener, and the finally block puts the default
			// URL back for later tests.
			ServerManager.SERVER_URL = "http://127.0.0.1:" + port + "/";
			Start();
			Play.Profile.SetLeaderboardState(ToggleValue.ON);
			// Rank and score arrive as strings; a null char_name leaves the rider empty, a numeric
			// date is shown as "3", and char_name_zoe is shown as Zoe.
			answer = "{\"rank\":\"7\",\"payload\":[{\"name\":\"ANNA\",\"score\":\"1500\",\"date\":\"1/2/2026\",\"char_name\":null},{\"name\":\"BEN\",\"score\":\"900\",\"date\":3,\"char_name\":\"char_name_zoe\"}]}";
			Play.Do("tap HIGH_SCORE", "tap BTN_RIGHT_ARROW");
			string[] screen = Screen();
			Assert.Equal(new[] { "1 ANNA 1,500  1/2/2026", "2 BEN 900 Zoe 3" }, Rows(screen));
			Assert.Contains("TEXT_RANK: 7", screen);

			// A score that is no number leaves the board empty; so does text that is no JSON.
			answer = "{\"rank\":\"1\",\"payload\":[{\"name\":\"ANNA\",\"score\":\"lots\",\"date\":\"1/2/2026\"}]}";
			Play.Do("tap BTN_RIGHT_ARROW");
			Assert.Empty(Rows(Screen()));
			answer = "Server busy";
			Assert.Contains("log: Bad data and Hashtable is null!", Play.Do("tap BTN_RIGHT_ARROW"));
			Assert.Empty(Rows(Screen()));
		}
		finally
		{
			ServerManager.SERVER_URL = "http://127.0.0.1:8088/";
			listener.Close();
		}
	}

	[Fact]
	public void ArrowsSwipesAndThePadWalkTheBoardsAndWrap()
	{
		Start("tap HIGH_SCORE");
		List<string> titles = new List<string>();
		// After 23 right arrows from Career total the board is back at Career total, so the cycle
		// holds 23 boards: Freestyle at indexes 0 to 8, Big Air at 9 to 14, Halfpipe at 15 to 20,
		// then best combo and career.
		for (int i = 0; i < 23; i++)
			titles.Add(Title(Play.Do("tap BTN_RIGHT_ARROW", "screen").ToArray()));
		Assert.Equal(23, titles.Distinct().Count());
		Assert.Equal("Freestyle - America 1", titles[0]);
		Assert.StartsWith("Freestyle - ", titles[8]);
		Assert.StartsWith("Big Air - ", titles[9]);
		Assert.StartsWith("Big Air - ", titles[14]);
		Assert.StartsWith("Halfpipe - ", titles[15]);
		Assert.StartsWith("Halfpipe - ", titles[20]);
		Assert.Equal("Best combo", titles[21]);
		Assert.Equal("Career total", titles[22]);
		Assert.Equal("Best combo", Title(Play.Do("tap BTN_LEFT_ARROW", "screen").ToArray()));

		// Swiping left moves forward, like the right arrow, and swiping right moves back.
		Assert.Equal("Career total", Title(Play.Do("swipe left", "screen").ToArray()));
		Assert.Equal("Best combo", Title(Play.Do("swipe right", "screen").ToArray()));

		// The pad: up from Back to the left arrow, then ok; right to the other arrow.
		Play.Do("pad on", "wait 1");
		// Pressing ok on the left arrow moves from best combo back to the last Halfpipe board.
		Assert.StartsWith("Halfpipe - ", Title(Play.Do("key up", "key ok", "screen").ToArray()));
		Assert.Equal("Best combo", Title(Play.Do("key right", "key ok", "screen").ToArray()));
		// Up from an arrow goes to the lit toggle; moving to the other toggle switches mode.
		string[] screen = Play.Do("net off", "key up", "key right", "screen").ToArray();
		Assert.Contains("TYPE_TITLE_TEXT: Online", screen);
		Assert.Contains("TOGGLE_ONLINE [ON]", screen);
		Assert.Contains("TOGGLE_LOCAL [OFF]", screen);
	}

	[Fact]
	public void TheTogglesSwitchModeAndStayLit()
	{
		Start("tap HIGH_SCORE", "net off");
		string[] screen = Play.Do("tap TOGGLE_LOCAL", "screen").ToArray();
		Assert.Contains("TOGGLE_LOCAL [ON]", screen);
		Assert.Contains("TOGGLE_ONLINE [OFF]", screen);
		// With the network off, the sequence taps Online, closes a popup with BTN_OK and taps
		// Online again; the board must end online with the world-rank title.
		screen = Play.Do("tap TOGGLE_ONLINE", "tap BTN_OK", "tap TOGGLE_ONLINE", "screen").ToArray();
		Assert.Contains("TOGGLE_ONLINE [ON]", screen);
		Assert.Contains("TOGGLE_LOCAL [OFF]", screen);
		Assert.Contains("TYPE_TITLE_TEXT: Online", screen);
		Assert.Contains("RANK_TITLE_TEXT: World rank", screen);
		screen = Play.Do("tap TOGGLE_LOCAL", "screen").ToArray();
		Assert.Contains("TOGGLE_LOCAL [ON]", screen);
		Assert.Contains("TOGGLE_ONLINE [OFF]", screen);
		Assert.DoesNotContain("RANK_TITLE_TEXT: World rank", screen);
	}

	[Fact]
	public void TheButtonsLeaveOrAskTheGameNetwork()
	{
		Start("tap HIGH_SCORE");
		Assert.DoesNotContain("[BTN_CONTINUE]", Screen());
		// Career asks the game network for the career id, and America 1 asks for its level id.
		Assert.Contains("game network: show leaderboard YOUR_CAREER_LEADERBOARD_ID", Play.Do("tap BTN_GAME_CENTER"));
		Assert.Contains("game network: show leaderboard LEADERBOARD_LEVEL1", Play.Do("tap BTN_RIGHT_ARROW", "tap BTN_GAME_CENTER"));
		Assert.Contains("scene: skate_shop", Play.Do("tap BTN_BUY_PTS"));
		Play.Do("tap BTN_OK", "tap BTN_BACK");
		Assert.Contains("scene: main_menu", Play.Do("key back"));

		// Opened from the congrats screen: Back skips it; Continue, when offered, goes to track selection.
		SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.KEY_LEADERBOARD_LOADER = SnowboardConst.CONGRATS;
		SnowboardMenuHelper.Instance.CongratsHandlerHelper.PREV_SCENE = SnowboardConst.SKATE_SHOP;
		SnowboardMenuHelper.Instance.LeaderBoardHandlerHelper.LeaderboardHasContinueBtn = true;
		Play.Do("load leaderboard");
		Assert.Contains("[BTN_CONTINUE]", Screen());
		Assert.Contains("scene: level_selection", Play.Do("tap BTN_CONTINUE"));
		Play.Do("tap BTN_NO", "load leaderboard");
		Assert.Contains("scene: skate_shop", Play.Do("tap BTN_BACK"));
	}

	[Fact]
	public void TheFakeLeaderboardsCheatFillsTheBoard()
	{
		Start("tap HIGH_SCORE");
		// The cheat fills 15 rows whose scores run from 15,000 down to 1,000 in steps of 1,000, so
		// row n holds 16,000 − 1,000·n.
		List<string> rows = Rows(Play.Do("cheat PopulateFakeLeaderboards", "screen").ToArray());
		Assert.Equal(15, rows.Count);
		Assert.StartsWith("1 RIDER 1 15,000  ", rows[0]);
		Assert.StartsWith("15 RIDER 15 1,000  ", rows[14]);
		rows = Rows(Play.Do("tap BTN_LEFT_ARROW", "cheat PopulateFakeLeaderboards", "screen").ToArray());
		Assert.StartsWith("1 RIDER 1 15,000 Kai ", rows[0]);
		Assert.StartsWith("2 RIDER 2 14,000 Mia ", rows[1]);
	}
}
