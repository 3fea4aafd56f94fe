// Stand-in for the maker's gameplay framework: base of the game-mode component a course runs.
namespace RR_GameplayFramework
{
	public class RRGame : RRFrameworkBehaviour
	{
	}
}
