// Stand-in for the maker's gameplay framework: one player's results in a finished game.
namespace RR_GameplayFramework
{
	public class RRPlayerResults
	{
		public bool isRemote;
	}
}
