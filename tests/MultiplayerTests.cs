/*
 * Exercises the multiplayer screen end to end against a real MatchServer that each test starts in
 * the constructor and stops in Dispose. Each test drives the game through Play's text commands and
 * checks the printed screen lines, popups, profile flags and the world's network mode. Peer is a
 * raw TCP client that logs in over the server's tab-separated line protocol and plays the other
 * rider, hosting or joining and reading the LOAD line the server sends it. Open carries a fresh
 * game from name entry into the multiplayer scene, so every test starts from the same screen. The
 * server, the engine and the game's statics are shared, so these tests rely on the assembly-wide
 * switch that turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using EldaDor;
using EldaDor.UI;
using RR_GameplayFramework;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so every test runs against its own freshly started
/// server.
/// </summary>
public class MultiplayerTests : IDisposable
{
	// The screen reaches the match server at the port written in it.
	readonly MatchServer server = new MatchServer(MatchServer.DEFAULT_PORT);

	public MultiplayerTests()
	{
		server.Start();
	}

	/// <summary>
	/// Runs after each test, stopping this test's server and resetting the engine so no connection
	/// or scene is left for the next test.
	/// </summary>
	public void Dispose()
	{
		server.Stop();
		EngineHost.Reset();
	}

	/// <summary>A second player speaking the server's line protocol.</summary>
	class Peer : IDisposable
	{
		readonly TcpClient tcp;
		readonly StreamReader reader;
		readonly StreamWriter writer;

		/// <summary>
		/// Connects over loopback, sends the LOGIN line with its fields as written, and blocks
		/// until the server answers with a USERS line, so the peer is logged in and counted before
		/// the constructor returns.
		/// </summary>
		public Peer(int port, string name)
		{
			tcp = new TcpClient("127.0.0.1", port);
			reader = new StreamReader(tcp.GetStream());
			// A bare LF line end keeps the protocol identical on every platform, and AutoFlush
			// sends each line at once instead of leaving it in the writer's buffer where the
			// server would not see it.
			writer = new StreamWriter(tcp.GetStream()) { NewLine = "\n", AutoFlush = true };
			// With a 5000 ms receive timeout, a read that gets no line throws IOException, so a
			// reply that never comes fails the test instead of hanging it.
			tcp.ReceiveTimeout = 5000;
			Send("LOGIN\tz\t" + name);
			ReadUntil("USERS");
		}

		public void Send(string line) { writer.WriteLine(line); }

		/// <summary>
		/// Reads and discards lines until one starts with start and returns that whole line; any
		/// lines before it are lost to the caller.
		/// </summary>
		public string ReadUntil(string start)
		{
			string line;
			while (!(line = reader.ReadLine()).StartsWith(start)) { }
			return line;
		}

		public void Dispose() { tcp.Close(); }
	}

	/// <summary>
	/// Starts a new game, enters the rider name, confirms and loads the multiplayer scene, then
	/// runs commands and returns only their output; whatever the setup steps printed, such as the
	/// opening tip popup, is in Play.Lines but not in the result.
	/// </summary>
	static List<string> Open(params string[] commands)
	{
		Play.Start();
		Play.Do("type snowy", "tap BTN_OK", "tap MULTIPLAYER", "load multiplayer");
		return Play.Do(commands);
	}

	/// <summary>
	/// Returns the TEXT label of the active popup, or null when none is open; Unity's GameObject
	/// truth test is false for both null and destroyed objects.
	/// </summary>
	static string PopupText()
	{
		GameObject popup = PopUpController.GetInstance().ActivePopup;
		return popup ? Utils.FindChildByName(popup, "TEXT").GetComponent<SpriteText>().Text : null;
	}

	/// <summary>
	/// Names the game object behind the gamepad's current navigation node, which is how the gamepad
	/// test follows focus.
	/// </summary>
	static string Nav()
	{
		return Play.Find<MultiPlayerUIHandler>().currentNav.owner.name;
	}

	[Fact]
	public void OpeningJoinsPublicOnlineInAllModesAndCountsThePlayersOnline()
	{
		// The wait gives the user count time to arrive from the server before the screen is
		// printed.
		List<string> lines = Open("wait 2", "screen");
		// The tip was printed during Open's setup commands, so it is looked for in Play.Lines
		// rather than in the returned lines.
		Assert.Contains("popup: Tip | Multiplayer runs earn twice the EXP! | BTN_OK", Play.Lines);
		foreach (string shown in new[] { "TOGGLE_JOIN [ON]", "TOGGLE_HOST [OFF]", "UIConnectType: Online", "UIModeType: Public", "UIGameModeType: All modes", "NAME: Name: SNOWY", "PTS: 0 EXP", "UIUserCount: 1 player online" })
			Assert.Contains(shown, lines);
		// No EXP gain line is shown while nothing has been earned.
		Assert.DoesNotContain(lines, l => l.StartsWith("EXP:"));

		using (new Peer(server.Port, "peer"))
		{
			// The pause lets the server register the peer's login before the game next reads the
			// count.
			Thread.Sleep(200);
			Assert.Contains("UIUserCount: 2 players online", Play.Do("wait 2", "screen"));
		}
		// With the server gone, the screen drops the user count line altogether rather than
		// keeping a stale number.
		server.Stop();
		Thread.Sleep(200);
		Assert.DoesNotContain(Play.Do("wait 2", "screen"), l => l.StartsWith("UIUserCount"));
	}

	[Fact]
	public void HostingShowsItsTipOnceAndCyclesCoursesModesAndAvailability()
	{
		// Dismisses the opening tip so the following tap reaches the host toggle.
		Open("tap BTN_OK");
		Assert.Contains("popup: Tip | As host, you choose the course and the mode of the match. | BTN_OK", Play.Do("tap TOGGLE_HOST"));
		// The profile records that the tip was shown, and that flag keeps it from showing on the
		// later host taps.
		Assert.True(Play.Profile.HasShownHostModeTip);
		Assert.DoesNotContain(Play.Do("tap BTN_OK", "tap TOGGLE_JOIN", "tap TOGGLE_HOST"), l => l.StartsWith("popup: Tip"));

		// BTN_OK closes the host tip; the defaults are the first Freestyle course, unlocked, open
		// to anyone.
		List<string> screen = Play.Do("tap BTN_OK", "screen");
		Assert.Contains("LOCATION_NAME_TEXT: Freestyle - America 1", screen);
		Assert.Contains("Level1: picture", screen);
		Assert.DoesNotContain("LOCKPAD: Locked", screen);
		Assert.Contains("GAMEMODE_TEXT: Freestyle", screen);
		Assert.Contains("AVAIL_TEXT: Anyone can join your match.", screen);

		screen = Play.Do("tap BTN_RIGHT_ARROW", "screen");
		Assert.Contains("LOCATION_NAME_TEXT: Freestyle - America 2", screen);
		Assert.Contains("LOCKPAD: Locked", screen);
		Assert.Contains("Level2: picture", screen);
		Assert.DoesNotContain("Level1: picture", screen);

		// Changing the mode also resets the course to the first course of the new mode, America 1
		// in Big Air.
		screen = Play.Do("tap BTN_GAMEMODE_ARROW_RIGHT", "screen");
		Assert.Contains("GAMEMODE_TEXT: Big Air", screen);
		Assert.Contains("LOCATION_NAME_TEXT: Big Air - America 1", screen);
		Assert.Contains("BigAir1: picture", screen);

		Assert.Contains("AVAIL_TEXT: Only a friend who enters your rider name can join.", Play.Do("tap BTN_AVAIL_RIGHT", "screen"));
		Assert.Contains("AVAIL_TEXT: Anyone can join your match.", Play.Do("tap BTN_AVAIL_LEFT", "screen"));
	}

	[Fact]
	public void HostCoursesAndModesWrapAroundAndNeverOfferAllModes()
	{
		Open("tap BTN_OK", "tap TOGGLE_HOST", "tap BTN_OK");
		// Left from the first course wraps to the last Freestyle course, and right wraps back to
		// the first.
		Assert.Contains("LOCATION_NAME_TEXT: Freestyle - Asia 3", Play.Do("tap BTN_LEFT_ARROW", "screen"));
		Assert.Contains("LOCATION_NAME_TEXT: Freestyle - America 1", Play.Do("tap BTN_RIGHT_ARROW", "screen"));
		// Left from Freestyle gives Halfpipe, so Halfpipe is the last host mode and no All modes
		// entry sits between them.
		Assert.Contains("GAMEMODE_TEXT: Halfpipe", Play.Do("tap BTN_GAMEMODE_ARROW_LEFT", "screen"));
		// Course wrapping works per mode: left from Halfpipe's first course lands on its last,
		// Europe 2.
		Assert.Contains("LOCATION_NAME_TEXT: Halfpipe - Europe 2", Play.Do("tap BTN_LEFT_ARROW", "screen"));
		Assert.Contains("GAMEMODE_TEXT: Freestyle", Play.Do("tap BTN_GAMEMODE_ARROW_RIGHT", "screen"));
	}

	[Fact]
	public void JoiningPrivatelyAsksForTheFriendsNameAndPublicOffersAllModes()
	{
		// Private joining replaces the game mode arrows with a friend name field that shows its
		// placeholder.
		List<string> screen = Open("tap BTN_OK", "tap BTN_MODE_RIGHT", "screen");
		Assert.Contains("UIModeType: Private", screen);
		Assert.Contains("UINameText: FRIEND NAME", screen);
		Assert.DoesNotContain("[BTN_GAMEMODE_RIGHT]", screen);

		Assert.Contains("popup: FRIEND NAME | Enter the rider name of the friend who hosts the match. | ", Play.Do("tap BTN_NAME"));
		// The typed name is shown upper-cased.
		Play.Do("type bob");
		Assert.Contains("UINameText: BOB", Play.Do("screen"));

		screen = Play.Do("tap BTN_MODE_LEFT", "screen");
		Assert.Contains("UIModeType: Public", screen);
		// Public joining cycles four entries: right from All modes gives Freestyle, three more
		// rights come back to All modes, and left from All modes gives Halfpipe, the last entry.
		Assert.Contains("UIGameModeType: Freestyle", Play.Do("tap BTN_GAMEMODE_RIGHT", "screen"));
		Assert.Contains("UIGameModeType: All modes", Play.Do("tap BTN_GAMEMODE_RIGHT", "tap BTN_GAMEMODE_RIGHT", "tap BTN_GAMEMODE_RIGHT", "screen"));
		Assert.Contains("UIGameModeType: Halfpipe", Play.Do("tap BTN_GAMEMODE_LEFT", "screen"));
	}

	[Fact]
	public void FriendNamesThatArePlaceholdersOrNotPlainAreRefused()
	{
		Open("tap BTN_OK", "tap BTN_MODE_RIGHT", "tap BTN_NAME");
		// Each of these is refused: the placeholder typed in lower case, a name with a letter
		// outside the plain set, and punctuation alone; the keyboard stays open and the field
		// keeps its placeholder.
		foreach (string bad in new[] { "friend name", "Zoë", "!!" })
		{
			Play.Do("type " + bad);
			Assert.NotNull(TouchScreenKeyboard.Current);
			Assert.Contains("UINameText: FRIEND NAME", Play.Do("screen"));
		}
		// Letters and digits are accepted with the trailing '!' dropped, upper-cased and stored as
		// the host name, and the keyboard closes.
		Play.Do("type rider 2!");
		Assert.Null(TouchScreenKeyboard.Current);
		Assert.Contains("UINameText: RIDER 2", Play.Do("screen"));
		Assert.Equal("RIDER 2", SnowboardMenuHelper.Instance.MultiplayerUIHandlerHelper.HOST_NAME);
	}

	[Fact]
	public void InfoExplainsHostingPublicJoinAndPrivateJoin()
	{
		Open("tap BTN_OK");
		// The info popup's title follows the current choice: public join, then private join, then
		// hosting once the host tip is dismissed.
		Assert.Contains(Play.Do("tap INFO_BTN"), l => l.StartsWith("popup: Joining | You will be matched"));
		Assert.Contains(Play.Do("tap BTN_OK", "tap BTN_MODE_RIGHT", "tap INFO_BTN"), l => l.StartsWith("popup: Joining a friend |"));
		Assert.Contains(Play.Do("tap BTN_OK", "tap TOGGLE_HOST", "tap BTN_OK", "tap INFO_BTN"), l => l.StartsWith("popup: Hosting |"));
	}

	[Fact]
	public void HostingPairsWithAJoinerAndBothLoadTheCourse()
	{
		Open("tap BTN_OK", "tap TOGGLE_HOST", "tap BTN_OK");
		using (Peer peer = new Peer(server.Port, "peer"))
		{
			// Continue opens the waiting popup, whose last line counts down from 20, and marks the
			// pending game as multiplayer.
			Assert.Contains(Play.Do("tap BTN_CONTINUE"), l => l.StartsWith("popup: Please wait | Looking for another rider...\n\n20"));
			Assert.True(RRWorldInfo.Instance.GetPendingGame().IsMultiplayer);
			// The peer asks for a different course, Level9, yet the LOAD reply names Level1, so
			// the host's course wins and the peer is told to be the client.
			peer.Send("JOIN\tLevel9\t0\t0\t");
			Assert.Equal("LOAD\tLevel1\tClient", peer.ReadUntil("LOAD"));

			// The course title shows on the loading screen before the course is there.
			string title = null;
			// Steps the engine up to 200 times with short sleeps, reading the loading screen's
			// title after each step until it reads America 1; a null title means the loading
			// screen is not up yet.
			for (int i = 0; i < 200 && title != "America 1"; i++)
			{
				Thread.Sleep(5);
				EngineHost.Step();
				LoadingScreenHandler loading = Play.Find<LoadingScreenHandler>();
				title = loading ? Utils.FindChildByName(loading.gameObject, "LEVELNAME_TEXT").GetComponent<SpriteText>().Text : null;
			}
			Assert.Equal("America 1", title);

			// The course scene itself is absent, so the game prints this marker line when it tries
			// to load it.
			Assert.Contains("scene: Level1 (not in this project)", Play.Do("wait 1"));
			Assert.Contains(Play.Lines, l => l.StartsWith("analytics: Multiplayer_ConnectionSuccessful {") && l.Contains("ConnectionMode=host,ConnectionType=Public"));
			Assert.Equal(eNetworkMode.Server, RRWorldInfo.Instance.NetMode);
			// A started match counts as one session before any purchase.
			Assert.Equal(1, Play.Profile.TotalSessionsBeforeIAP);

			// Back after the match, the screen reopens online, and hosting still offers the availability choice.
			Assert.Contains("UIConnectType: Online", Play.Do("load multiplayer", "screen"));
			Assert.Contains("AVAIL_TEXT: Only a friend who enters your rider name can join.", Play.Do("tap TOGGLE_HOST", "tap BTN_AVAIL_RIGHT", "screen"));
		}
	}

	[Fact]
	public void JoiningTakesTheHostsRoomWithItsOwnPendingGame()
	{
		// Two right taps move the join filter from All modes through Freestyle to Big Air,
		// matching the course the peer hosts.
		Open("tap BTN_OK", "tap BTN_GAMEMODE_RIGHT", "tap BTN_GAMEMODE_RIGHT");
		using (Peer peer = new Peer(server.Port, "peer"))
		{
			// The peer hosts BigAir2 with the other fields as written and waits for WAIT, so the
			// room exists before the game asks to join.
			peer.Send("HOST\tBigAir2\t1\t0");
			peer.ReadUntil("WAIT");
			List<string> lines = Play.Do("tap BTN_CONTINUE", "wait 1");
			// The hosting peer is told to be the server, while the game becomes the client and
			// takes the peer's course and the Big Air game mode.
			Assert.Equal("LOAD\tBigAir2\tServer", peer.ReadUntil("LOAD"));
			Assert.Contains(lines, l => l.StartsWith("analytics: Multiplayer_ConnectionSuccessful {") && l.Contains("ConnectionMode=join,ConnectionType=Public"));
			Assert.Contains("scene: BigAir2 (not in this project)", lines);
			Assert.Equal(eNetworkMode.Client, RRWorldInfo.Instance.NetMode);
			Assert.Equal("SnowboardBigAirGame", RRWorldInfo.Instance.GetPendingGame().GameModePrefab);
		}
	}

	[Fact]
	public void ContinueRefusesLockedCoursesAndMissingNamesCountsDownAndOffersARetry()
	{
		// Host mode on the second Freestyle course, which is locked.
		Open("tap BTN_OK", "tap TOGGLE_HOST", "tap BTN_OK", "tap BTN_RIGHT_ARROW");
		Assert.Contains(Play.Do("tap BTN_CONTINUE"), l => l.StartsWith("popup: Locked |"));
		// Private join without a friend name is refused before any match is set up, so no pending
		// game exists.
		Assert.Contains(Play.Do("tap BTN_OK", "tap TOGGLE_JOIN", "tap BTN_MODE_RIGHT", "tap BTN_CONTINUE"), l => l.StartsWith("popup: Important | Enter your friend's rider name first."));
		Assert.Null(RRWorldInfo.Instance.GetPendingGame());

		Play.Do("tap BTN_OK", "tap BTN_MODE_LEFT");
		// Host.Command is called directly rather than Play.Do so the loop below can step the
		// engine itself and read the popup text after every frame.
		Host.Command("tap BTN_CONTINUE");
		List<string> counts = new List<string>();
		// Appends the last line of the popup text whenever it changes, so counts becomes the
		// sequence of countdown values shown.
		for (int i = 0; i < 20 * 60; i++)
		{
			EngineHost.Step();
			string count = PopupText().Split('\n').Last();
			if (counts.LastOrDefault() != count)
				counts.Add(count);
		}
		// 00 is due in the frame after the 20 s timeout, which stops the count.
		Assert.Equal(Enumerable.Range(1, 20).Reverse().Select(n => n.ToString("00")), counts.Take(20));

		// One more second lets the timeout popup and its analytics event appear.
		Play.Do("wait 1");
		List<string> lines = Play.Lines;
		Assert.Contains("analytics: Multiplayer_WaitTimeout {ConnectionMode=join,ConnectionType=Public}", lines);
		Assert.Contains("popup: Connection | No rider was found. Try again? | BTN_YES BTN_NO", lines);
		// Yes retries by dropping the connection, showing the wait popup again and reconnecting.
		lines = Play.Do("tap BTN_YES");
		Assert.Contains("log: onDisconnected", lines);
		Assert.Contains(lines, l => l.StartsWith("popup: Please wait"));
		Assert.Contains("log: onConnected", lines);

		// Waiting out the second countdown brings the retry popup back, so No can be tapped.
		Play.Do("wait 20");
		Assert.Contains("log: onDisconnected", Play.Do("tap BTN_NO"));
		Assert.False(RRWorldInfo.Instance.HasNetworkConnected);

		// With the network off, Continue fails at connecting and says so instead of starting the
		// wait.
		Play.Do("net off");
		Assert.Contains("popup: Connection | Could not connect to the match server. Check your internet connection. | BTN_OK", Play.Do("tap BTN_CONTINUE"));
	}

	[Fact]
	public void BackGoesToTheCharacterRoomAndClearsTheMatch()
	{
		Open("tap BTN_OK");
		// Opening the screen switches the world to client mode; backing out restores server mode
		// and drops the pending game.
		Assert.Equal(eNetworkMode.Client, RRWorldInfo.Instance.NetMode);
		Assert.Contains("scene: character_room (not in this project)", Play.Do("tap BTN_BACK"));
		Assert.Null(RRWorldInfo.Instance.GetPendingGame());
		Assert.Equal(eNetworkMode.Server, RRWorldInfo.Instance.NetMode);
	}

	[Fact]
	public void ADroppedConnectionClearsTheMatch()
	{
		Open("tap BTN_OK", "tap BTN_CONTINUE");
		Assert.Equal(eNetworkMode.Client, RRWorldInfo.Instance.NetMode);
		server.Stop();
		// The pause lets the closed socket reach the game before the next frames run.
		Thread.Sleep(200);
		Assert.Contains("log: onDisconnected", Play.Do("wait 1"));
		Assert.Null(RRWorldInfo.Instance.GetPendingGame());
		Assert.Equal(eNetworkMode.Server, RRWorldInfo.Instance.NetMode);
	}

	[Fact]
	public void BuyPointsOpensTheShop()
	{
		Assert.Contains("scene: skate_shop", Open("tap BTN_OK", "tap BTN_BUY_PTS"));
	}

	[Fact]
	public void TheGamepadMovesAlongTheGraphAndSelectsTheToggleItLandsOn()
	{
		Play.Start();
		// The gamepad is turned on before the scene loads, so the screen builds its navigation
		// graph with focus on Continue.
		Play.Do("type snowy", "tap BTN_OK", "pad on", "load multiplayer", "tap BTN_OK");
		Assert.Equal("BTN_CONTINUE", Nav());
		Play.Do("key up");
		Assert.Equal("BTN_GAMEMODE_RIGHT", Nav());
		// Two lefts from the game mode arrow reach the join toggle.
		Play.Do("key left", "key left");
		Assert.Equal("TOGGLE_JOIN", Nav());
		// Moving focus onto a toggle also selects it, so landing on the host toggle turns hosting
		// on and shows the host tip.
		List<string> lines = Play.Do("key up", "screen");
		Assert.Equal("TOGGLE_HOST", Nav());
		Assert.Contains("TOGGLE_HOST [ON]", lines);
		Assert.Contains(lines, l => l.StartsWith("popup: Tip | As host"));
		// Moving down after dismissing the tip lands on the join toggle and selects it again.
		Play.Do("tap BTN_OK", "key down");
		Assert.Equal("TOGGLE_JOIN", Nav());
		Assert.Contains("TOGGLE_JOIN [ON]", Play.Do("screen"));
	}
}
