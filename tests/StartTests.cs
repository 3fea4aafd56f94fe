/*
 * Starts the game, gets to the main menu and checks that every mode and feature button is listed,
 * no exception is logged and the options button opens its screen.
 */
using System.Linq;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheGameStartsAtTheMainMenuAndItsButtonsWork()
	{
		Play.Start();
		string[] screen = Play.Do("cancel", "tap BTN_OK", "screen").ToArray();
		Assert.Contains("scene: main_menu", screen);
		foreach (string button in new[] { "BIGAIR", "FREESTYLE", "HALFPIPE", "MULTIPLAYER", "SHOP", "OPTIONS", "EXTRAS", "HIGH_SCORE", "ACHIEVEMENTS", "EXIT", "RR_MORE" })
			Assert.Contains("[" + button + "]", screen);
		Assert.DoesNotContain(Play.Lines, l => l.Contains("exception"));
		Assert.Contains("scene: option_menu", Play.Do("tap OPTIONS"));
	}
}
