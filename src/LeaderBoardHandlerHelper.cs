namespace EldaDor.UI
{
	/// <summary>
	/// What the leaderboard screen keeps between visits: the scene its Back returns to, the board viewed last and
	/// whether a Continue button is offered.
	/// </summary>
	public class LeaderBoardHandlerHelper
	{
		public string KEY_LEADERBOARD_LOADER = SnowboardConst.MAIN_MENU;
		public int LastIndex;
		public bool LeaderboardHasContinueBtn;
	}
}
