// Stand-in for the maker's gameplay framework: base of components that hear the game's start (OnGameInitialize, by name).
namespace RR_GameplayFramework
{
	public class RRFrameworkBehaviour : UnityEngine.MonoBehaviour
	{
	}
}
